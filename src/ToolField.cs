/*
 * One visible cell of the tool map. initAsField stores its grid coordinates, and refreshField
 * reads the mineral type there from ToolWorldHelper and then switches the back, ground and special
 * child objects and the ground sprite to match. Cells at y >= 0 show nothing. Special minerals are
 * handed to ToolFieldSpecial, which is reset on each refresh and reports whether it has something
 * to show.
 */
using UnityEngine;

public class ToolField : FieldInterface
{
    public MineralType fieldType;
    public int fieldX;
    public int fieldY;

    public GameObject groundObj;
    public GameObject specialObj;
    public GameObject backObj;
    public SpriteRenderer fieldSprite;

    public ToolFieldSpecial specialMapField;

    public override void initAsField(int x, int y, bool canFinish)
    {
        // Links the special part back to this field before any refresh uses it.
        specialMapField.parentField = this;
        fieldX = x;
        fieldY = y;

        refreshField();
    }

    public override void refreshField()
    {
        if (fieldY >= 0) // default settings
        {
            setBack(false);
            setGround(false);
            setSpecial(false);
            return;
        }

        fieldType = ToolWorldHelper.getMapWorldField(fieldX, fieldY);
        // Resets the special part first so markers from the cell's previous coordinates do not
        // linger when the field is reinitialized at a new position.
        specialMapField.resetFieldSpecial();

        updateFieldForNewType();
    }

    private void updateFieldForNewType()
    {
        // The background shows for every underground cell, even an empty one; only ground and
        // special vary by type.
        setBack(true);

        if (fieldType == MineralType.MineralEmpty ||
            fieldType == MineralType.MineralDigging ||
            fieldType == MineralType.MineralBaseEmpty)
        {
            setGround(false);
            setSpecial(false);
            return;
        }

        if (fieldType == MineralType.MineralImmortal)
        {
            // setGround always resets the sprite to basic ground, so each type-specific sprite
            // must be assigned after it, as in the branches below.
            setGround(true);
            setSpecial(false);
            fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(1);
            return;
        }

        if (fieldType == MineralType.MineralGroundOnly)
        {
            setGround(true);
            setSpecial(false);
            return;
        }

        if (fieldType == MineralType.MineralTeleport)
        {
            setGround(false);
            setSpecial(true);
            // A teleport cell shows only the special part, with its teleport object on and no
            // ground.
            specialMapField.teleport.SetActive(true);
            return;
        }

        if (fieldType == MineralType.MineralHardToDestroy_1)
        {
            setGround(true);
            setSpecial(false);
            fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(4);
            return;
        }

        if (fieldType == MineralType.MineralHardToDestroy_2)
        {
            setGround(true);
            setSpecial(false);
            fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(6);
            return;
        }

        if (fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_1)
        {
            setGround(true);
            setSpecial(false);
            fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(5);
            return;
        }

        if (fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_2)
        {
            setGround(true);
            setSpecial(false);
            fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(7);
            return;
        }

        // ground
        setGround(true);
        // Any other type shows basic ground, and the special part is enabled only when
        // ToolFieldSpecial accepts the type.
        if (specialMapField.updateSpecialFieldForNewType(fieldType))
        {
            setSpecial(true);
        }
        else
        {
            setSpecial(false);
        }
    }

    private void setGround(bool isEnabled)
    {
        groundObj.SetActive(isEnabled);
        fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2); // basic ground
    }

    public void updateGroundSprite(Sprite newSprite)
    {
        // A null sprite hides the ground instead of leaving an empty renderer visible.
        if (newSprite == null)
        {
            setGround(false);
            return;
        }

        // change sprit to given param
        groundObj.SetActive(true);
        fieldSprite.sprite = newSprite;
    }

    private void setSpecial(bool isEnabled)
    {
        specialObj.SetActive(isEnabled);
    }

    private void setBack(bool isEnabled)
    {
        backObj.SetActive(isEnabled);
    }

    public Vector2 getFieldPos()
    {
        return new Vector2(fieldX, fieldY);
    }

    public int getFieldX()
    {
        return fieldX;
    }

    public int getFieldY()
    {
        return fieldY;
    }
}
