/// <summary>
/// What CitySC.start opens on arrival; set by the scene that loads the city.
/// </summary>
public enum ToOpenInCityIds
{
    DEFAULT,
    ACTIVE_PLAYER_CARD,
    FINISHED_WORLD_NEW_MAP,
    AUTO_LOAD_MAP,
    OPEN_ADS
}
