/*
 * Dialog for buying fuel and repairs with diamonds. onShowUpdate compares the maximum fuel and
 * life with the current values. For each one missing more than 1, it shows a price proportional to
 * the missing share of the maximum, taken from "fastRepairRefillCost" (index 0 for life, index 1
 * for fuel). Otherwise it shows a full icon. Each buy handler charges, fills to the maximum, saves
 * and closes.
 */
using UnityEngine;

public class RepairRefuelDialog : TORVORODialogBase
{
    /// <summary>
    /// Holds the last computed price. It changes only when that resource was found missing, and the
    /// buy handlers charge this value.
    /// </summary>
    public long actualCostLife;
    public long actualCostFuel;
    public IcoValueScript icoLife;
    public IcoValueScript icoFuel;
    public GameObject btnRepair;
    public GameObject btnRefill;
    public GameObject icoFullRepair;
    public GameObject icoFullFuel;

    public static RepairRefuelDialog showDialog()
    {
        RepairRefuelDialog dialog = TORVORODialog.CreateViewAsDialog<RepairRefuelDialog>("Prefab/Dialogs/DialogBuyFuelAndLife");
        dialog.destroyOnHide = true;
        dialog.onShow();
        return dialog;
    }

    public override void onShowUpdate()
    {
        // Both values are truncated to int before subtracting. A gap of 1 or less counts as full.
        int missingFuel = (int)PlayerController.get().getMaxFuel() - (int)PlayerController.world().activeFuel;
        int missingLife = (int)PlayerController.get().getMaxLife() - (int)PlayerController.world().activeLife;
        

        if (missingFuel > 1)
        {
            icoFuel.gameObject.SetActive(true);
            actualCostFuel = getPercentageOfMissing(PlayerController.get().getMaxFuel(),
                                                        PlayerController.world().activeFuel,
                                                        TORVORO.data().getIArrayValue("fastRepairRefillCost", 1, 0));
            icoFuel.initAs(GameIds.Ico_Diamonds, actualCostFuel);
            btnRefill.SetActive(true);
            icoFullFuel.SetActive(false);
        }
        else
        {
            icoFuel.gameObject.SetActive(false);
            btnRefill.SetActive(false);
            icoFullFuel.SetActive(true);
        }

        if (missingLife > 1)
        {
            icoLife.gameObject.SetActive(true);
            actualCostLife = getPercentageOfMissing(PlayerController.get().getMaxLife(),
                                                        PlayerController.world().activeLife,
                                                        TORVORO.data().getIArrayValue("fastRepairRefillCost", 0, 0));
            icoLife.initAs(GameIds.Ico_Diamonds, actualCostLife);
            btnRepair.SetActive(true);
            icoFullRepair.SetActive(false);
        }
        else
        {
            icoLife.gameObject.SetActive(false);
            btnRepair.SetActive(false);
            icoFullRepair.SetActive(true);
        }
    }

    /// <summary>
    /// Example: max 200, actual 50 and maxCost 40 give missing 150, which is 75%, so 0.75 × 40 = 30
    /// diamonds. The result is truncated toward zero.
    /// </summary>
    private int getPercentageOfMissing(float max, float actual, int maxCost)
    {
        float missing = max - actual;
        missing = (missing * 100f) / max;
        TORVOROBaseAbstract.d("Missing: " + missing + "%");
        return (int)(missing * 0.01f * maxCost);
    }

    public void onClickedBuyFuel()
    {
        // When the purchase is not possible the method returns with nothing changed. The callback
        // passed here does nothing.
        if (!GUtils.tryToBuyForDiamonds(actualCostFuel, (success) =>
        {

        }))
        { return; }
        FactorySound.factory().playShopRefill();
        PlayerController.world().activeFuel = PlayerController.get().getMaxFuel();
        PlayerController.get().save(true);
        onClickClose();
    }

    public void onClickedBuyLife()
    {
        if (!GUtils.tryToBuyForDiamonds(actualCostLife, (success) =>
        {

        }))
        { return; }
        FactorySound.factory().playShopRepair();
        PlayerController.world().activeLife = PlayerController.get().getMaxLife();
        PlayerController.get().save(true);
        onClickClose();
    }

}
