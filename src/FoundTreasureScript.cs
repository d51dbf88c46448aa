using UnityEngine;

/// <summary>
/// One slot of the in-game "found" animation (mineral, currency or treasure). A slot is busy while
/// active: it shows for showTimeInSeconds of real time and then deactivates itself.
/// </summary>
public class FoundTreasureScript : MonoBehaviour
{
    public UI2DSprite icoSprite;
    public UILabel lTitle;
    public UILabel lName;
    public Animation showAnimation;
    public float showTimeInSeconds = 2f;

    private float timeLeft = 0f;

    public void playAnimationMineral(MineralType mineralType, string title)
    {
        Sprite sprite;
        if (FactoryWorldEarthSprite.factory() != null)
        {
            sprite = FactoryWorldEarthSprite.factory().getMineral((byte)mineralType);
        }
        else
        {
            sprite = FactorySprite.factory().getMineralSprite(true, (byte)mineralType, GC.get().worldID);
        }
        playWith(sprite, title, TextsUtils.getMineralName((byte)mineralType, GC.get().worldID));
    }

    /// <summary>
    /// Special treasures 1, 2 and 3 are the diamond, pills and wood currencies.
    /// </summary>
    public void playAnimationSpecial(MineralType specialType, string title)
    {
        string name;
        Sprite sprite;
        if (specialType == MineralType.Mineral_Special_Treasure_1)
        {
            name = TORVOROLoc.Get("global_diamond");
            sprite = GlobalSprites.factory().getDiamond();
        }
        else if (specialType == MineralType.Mineral_Special_Treasure_2)
        {
            name = TORVOROLoc.Get("global_pills");
            sprite = GlobalSprites.factory().getPills();
        }
        else
        {
            name = TORVOROLoc.Get("global_wood");
            sprite = GlobalSprites.factory().getWood();
        }

        if (FactoryWorldEarthSprite.factory() != null)
        {
            // Special treasure types start at Mineral_Special_Treasure_1 in the world sprite set.
            Sprite worldSprite = FactoryWorldEarthSprite.factory().getSpecialTreasure((byte)specialType - (byte)MineralType.Mineral_Special_Treasure_1);
            if (worldSprite != null)
            {
                sprite = worldSprite;
            }
        }
        playWith(sprite, title, name);
    }

    public void playAnimationTreasure(MineralType treasureType, string title)
    {
        Sprite sprite = null;
        if (FactoryWorldEarthSprite.factory() != null)
        {
            // Treasures start at TreasureBullDog (31) in the world sprite set.
            sprite = FactoryWorldEarthSprite.factory().getTreasure((byte)treasureType - (byte)MineralType.TreasureBullDog);
        }
        playWith(sprite, title, TextsUtils.getMineralName((byte)treasureType, GC.get().worldID));
    }

    private void playWith(Sprite sprite, string title, string name)
    {
        gameObject.SetActive(true);

        icoSprite.sprite2D = sprite;
        lTitle.text = title;
        lName.text = name;

        showAnimation.wrapMode = WrapMode.Once;
        showAnimation.enabled = true;
        showAnimation.Stop();
        showAnimation.Play();

        timeLeft = showTimeInSeconds;
    }

    public void stopAnimations()
    {
        timeLeft = 0f;
        showAnimation.Stop();
        showAnimation.enabled = false;
        gameObject.SetActive(false);
    }

    private void Update()
    {
        // Real time, so a paused game still frees the slot.
        timeLeft -= Time.unscaledDeltaTime;
        if (timeLeft <= 0f)
        {
            stopAnimations();
        }
    }
}
