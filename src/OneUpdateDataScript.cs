using UnityEngine;

public class OneUpdateDataScript : MonoBehaviour
{
    public UILabel lName;
    public UILabel lStart;
    public UILabel lNew;

    public OneUpdateDataScript() : base()
    {
    }

    /// <summary>
    /// Fills one row: a label, then the old value, then the new one.
    /// </summary>
    public void initAs(string name, string min, string max)
    {
        lName.text = name;
        lStart.text = min;
        lNew.text = max;
    }
}
