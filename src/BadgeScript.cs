using UnityEngine;

/// <summary>
/// The "!" on a city button. It is lit while its button has something for the player and the player
/// has not looked at it yet; looking (selectedBadge) keeps it off until the offer is gone and comes
/// back.
/// </summary>
public class BadgeScript : MonoBehaviour
{
    public enum BadgeType
    {
        Diamonds,
        Money,
        Rewards,
        Items,
        Diggers,
        Upgrades
    }

    public BadgeType badgeType = BadgeType.Diamonds;
    public GameObject icoBadge;

    private bool wasSelected = false;

    public void checkBadge()
    {
        bool available = isAvailable();
        if (!available)
        {
            wasSelected = false;
        }
        icoBadge.SetActive(available && !wasSelected);
    }

    public void selectedBadge()
    {
        wasSelected = true;
        icoBadge.SetActive(false);
    }

    private bool isAvailable()
    {
        switch (badgeType)
        {
            case BadgeType.Diamonds:
                // The gem store always has something on offer: lit until the shop is opened.
                return true;
            case BadgeType.Money:
                return GC.game().isFreeRewardAvailableFor(GameData.FreeRewardIDs.Money);
            case BadgeType.Rewards:
                return RewardGUI.checkAvability();
            case BadgeType.Items:
                return UpgradeItemsGUI.checkAvability();
            case BadgeType.Diggers:
                return PlayerListGUI.checkAvability();
            case BadgeType.Upgrades:
                return PlayerCardGUI.checkAvability();
        }
        return false;
    }
}
