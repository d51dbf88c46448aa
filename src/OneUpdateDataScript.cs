/*
 * Holds the three labels of one before-and-after row and sets their texts together.
 */
using UnityEngine;

public class OneUpdateDataScript : MonoBehaviour
{
    public UILabel lName;
    public UILabel lStart;
    public UILabel lNew;

    public void initAs(string name, string oldValue, string newValue)
    {
        lName.text = name;
        lStart.text = oldValue;
        lNew.text = newValue;
    }
}
