/// <summary>
/// City buildings the player can tap; CitySC.openFromCity maps each one to a panel.
/// </summary>
public enum BuildingInMapType
{
    BuildingGemsStore,
    BuildingActionsUpgrades,
    BuildingBlacksmith,
    BuildingMarketplace,
    BuildingMine,
    BuildingTeleport,
    BuildingWorkshop,
    BuildingUnavalable
}
