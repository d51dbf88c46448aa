/*
 * Switches the shop-area prompts between the teleport, enter base and build base buttons, with
 * each show method hiding the other two. hide turns all three off and, when an in-game controller
 * exists, tells the player it is not inside the base.
 */
using UnityEngine;

public class ShopButtonsScript : MonoBehaviour
{
    /// <summary>
    /// Indexed by ShopButtons values, so it must hold at least the EnterBase and BuildBase entries.
    /// </summary>
    public GameObject[] buttons;
    public GameObject btnTeleport;

    void Awake()
    {
        // Hidden in both Awake and Start so the buttons begin switched off.
        hide();
    }

   
    void Start()
    {
        hide();
    }

    public void showBuildBase()
    {
        btnTeleport.SetActive(false);
        buttons[(int)ShopButtons.EnterBase].SetActive(false);
        if (buttons[(int)ShopButtons.BuildBase].activeSelf == false)
        {
            buttons[(int)ShopButtons.BuildBase].SetActive(true);
        }
    }

    public void showTeleport(bool showTeleport)
    {
        buttons[(int)ShopButtons.EnterBase].SetActive(false);
        buttons[(int)ShopButtons.BuildBase].SetActive(false);
        // The flag applies only while the button is inactive, so passing false does not hide a
        // teleport button that is already showing.
        if (btnTeleport.activeSelf == false)
        {
            btnTeleport.SetActive(showTeleport);
        }
    }

    public void showEnterBase()
    {
        btnTeleport.SetActive(false);
        buttons[(int)ShopButtons.BuildBase].SetActive(false);
        if (buttons[(int)ShopButtons.EnterBase].activeSelf == false)
        {
            buttons[(int)ShopButtons.EnterBase].SetActive(true);
        }
    }

    public void hide()
    {
       
        if (InGameController.get() != null)
        {
            InGameController.getPlayer().updateIfIsInsideBase(false);
        }
        
        if (btnTeleport.activeSelf == true)
        {
            btnTeleport.SetActive(false);
        }

        if (buttons[(int)ShopButtons.EnterBase].activeSelf == true)
        {
            buttons[(int)ShopButtons.EnterBase].SetActive(false);
        }

        if (buttons[(int)ShopButtons.BuildBase].activeSelf == true)
        {
            buttons[(int)ShopButtons.BuildBase].SetActive(false);
        }

    }


}
