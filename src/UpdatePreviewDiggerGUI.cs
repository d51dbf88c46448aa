/*
 * Previews one upgrade of the city digger, chosen through showPreviewFor, and sells its next
 * level. showPreviewFor stores updateID, fills the icon, title and level, zeroes both price
 * displays and refreshes before showing the panel; onShowUpdate switches between the full and
 * normal panels and refreshes again. refreshPreview puts the panel in one of four states: fully
 * upgraded, capped by the digger level, locked, or for sale with coin and diamond prices. A
 * purchase goes through onClickedUpdate to boughtUpdate, which raises the level, saves, and
 * refreshes this panel and the BuyUpgradeGUI set through setParent.
 */
using UnityEngine;

public class UpdatePreviewDiggerGUI : TORVOROGuiPanelInterface {

    public GameObject fullPanel;
    public GameObject normalPanel;

    public UI2DSprite icoUpdate;
    public UILabel lTitle;	// Header title.
    public UILabel lDesc;	// Header desc.
    public UILabel lLevel;
    public GameObject btnUpgrade;
    public GameObject btnLock;
    public GameObject icoFull;

    public StatsUpdateScript statsScript;
    public ShowPlayerLevel panelUpdatePrev;
    public UIGrid valueGrid;
    public ValueScript valueMoney;
    public ValueScript valuePills;
    public UILabel lUpgradeText;
    public UILabel lNeedDiggerLevel;

    private BuyUpgradeGUI parentUI;

    public void setParent(BuyUpgradeGUI parent)
    {
        parentUI = parent;
    }

    public static UpdatePreviewDiggerGUI create()
    {
        // Builds the panel through the base class from the prefab under
        // Panels/UpdatePreviewDiggerUI.
        return TORVOROGuiPanelInterface.create<UpdatePreviewDiggerGUI>(
            "Panels/UpdatePreviewDiggerUI", "UpdatePreviewDiggerGUI");
    }

    // ID of current chosen upgrade.
    private int updateID = -1;

    public void showPreviewFor(int newUpdate)
    {
        updateID = newUpdate;
        icoUpdate.sprite2D = FactorySprite.factory().getUpgrade(updateID);
        lTitle.text = TextsUtils.getUpgradeName(updateID);
        // The label shows the stored level plus one, so a stored 0 reads as level 1.
        lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (GC.cityDigger().getLevelFor((GameIds)updateID) + 1);

        valueMoney.initAs(GameIds.Ico_Coins, 0);
        valuePills.initAs(GameIds.Ico_Diamonds, 0);
        panelUpdatePrev.initAs((GameIds)updateID);

        refreshPreview();
        onShow();
    }

    public override void onShowUpdate()
    {
        // The full panel is used once the level reaches one below getMaxLevelFor, the top level
        // the digger can hold.
        if (GC.cityDigger().getLevelFor((GameIds)updateID) == GC.cityDigger().getMaxLevelFor((GameIds)updateID) - 1)
        {
            normalPanel.SetActive(false);
            fullPanel.SetActive(true);
        }
        else
        {
            normalPanel.SetActive(true);
            fullPanel.SetActive(false);
        }	

        // Setup update desc.
        lDesc.text = TextsUtils.getUpgradeDesc(updateID);

        // Show upgrades.
        refreshPreview();
    }

    private void refreshPreview()
    {
        // Closes all opened dialogs.
        if (delegateDialog != null)
        {
            // Any dialog bound to delegateDialog is answered with id -1 and DialogOK before the
            // view changes.
            delegateDialog.Invoke(-1, TORVORODialogButtonType.DialogOK);
        }
        // Обновляем статистику.
        statsScript.showForUpgradeWithId(updateID, GC.cityDigger().diggerID);
        lLevel.text = TORVOROLoc.Get("global_lvl") + " " + (GC.cityDigger().getLevelFor((GameIds)updateID) + 1);

        if (GC.cityDigger().isMaxUpgradeLevelFor((GameIds)updateID))
        {
            valueMoney.hide();
            valuePills.hide();
            valueGrid.enabled = true;
            lUpgradeText.gameObject.SetActive(false);

            btnUpgrade.SetActive(false);
            btnLock.SetActive(false);
            icoFull.SetActive(true);
        }
        else
        {
            icoFull.SetActive(false);

            // Level dependent from digger level.
            int diggerLevel = GC.cityDigger().getCurrentLevel();

            // The cap comes from a data array indexed by the digger's current level, with 99
            // passed as the third argument.
            int maxLevelForUpgrade = TORVORO.data().getIArrayValue("maxLevelOfUpdateDependsOnDiggerLevel", diggerLevel, 99);
            int currentUpgrade = GC.cityDigger().getLevelFor((GameIds)updateID);

            // If current upgrade level >= then digger level
            if (currentUpgrade >= maxLevelForUpgrade)
            {
                valueMoney.hide();
                valuePills.hide();
                valueGrid.enabled = true;

                btnUpgrade.SetActive(false);
                btnLock.SetActive(false);

                lUpgradeText.text = TORVOROLoc.Get("updatepreviewdiggerui_required_level");
                // Shows the digger level plus 2, e.g. a stored level of 4 shows 6 as the level
                // required.
                lNeedDiggerLevel.text = string.Empty + (diggerLevel + 2);
                lUpgradeText.gameObject.SetActive(true);
            }
            else if (!GUtils.canPlayerUpdateElements(GC.cityDigger().diggerID))
            {
                valueMoney.hide();
                valuePills.hide();
                valueGrid.enabled = true;
                lUpgradeText.gameObject.SetActive(false);

                btnUpgrade.SetActive(false);
                btnLock.SetActive(true);
            }
            else
            {
                valueMoney.show();
                lUpgradeText.gameObject.SetActive(false);

                btnUpgrade.SetActive(true);
                btnLock.SetActive(false);

                // Displays the recounted price that onClickedUpdate charges.
                valueMoney.refreshAs(GUtils.getRecountedUpdatePrice(GC.cityDigger().getCostForUpdate()));
                long diamondCost = GC.cityDigger().getDiamondsForUpdate();
                // Diamonds are shown only when the upgrade costs any; a cost of 0 hides that icon.
                if (diamondCost > 0)
                {
                    valuePills.refreshAs(diamondCost);
                    valuePills.show();
                }
                else
                {
                    valuePills.hide();
                }
                valueGrid.enabled = true;
            }
        }
    }

    public void onClickedUpdate()
    {
        if (!GUtils.canPlayerUpdateElements(GC.cityDigger().diggerID))
        {
            return;
        }
        long money = GC.cityDigger().getCostForUpdate();
        money = GUtils.getRecountedUpdatePrice(money);
        long pills = GC.cityDigger().getDiamondsForUpdate();
        // Check Money and Pills.
        if (
            GUtils.tryToBuyForMoneyAndDiamonds(
            money,
            pills,
            delegate(bool success)
            {
                if (success)
                {
                    boughtUpdate();
                }
            })
        )
        {
            // boughtUpdate runs either here, when tryToBuyForMoneyAndDiamonds returns true, or
            // from the callback above when it reports success.
            boughtUpdate();
        }
    }

    private void boughtUpdate()
    {
        // Upgrade upgrade level.
        GC.cityDigger().upgradeLevelFor((GameIds)updateID);
        // Refreshing after the level rises shows the new level and price, or the fully upgraded
        // state once the top is reached.
        refreshPreview();

        // Help user to remember it.
        GC.get().saveConfig();

        FactorySound.factory().playBuyButton();
        
        // parentUI must have been set through setParent, or this call fails with a null reference.
        parentUI.refreshAfterBuyItem();
        // onShowUpdate rechecks whether the full panel should now replace the normal one.
        onShowUpdate();
    }
}
