/*
 * Draws one cell of the map view. initAsField stores the cell coordinates and calls refreshField.
 * refreshField shows only cells with negative y that lie within reach of the player start
 * position, reads the cell's MineralType from GameWorldHelper, and redraws only when the type has
 * changed. updateFieldForNewType first replaces some types depending on the user's map level, then
 * switches the back, ground and special objects on or off and picks a ground sprite. Any other
 * type is passed to MapFieldSpecial.
 */
using System;
using UnityEngine;

public class MapField : FieldInterface
{
    public MineralType fieldType;

    public int fieldX;
    public int fieldY;

    public GameObject groundObj;
    public GameObject specialObj;
	public GameObject backObj;

    public SpriteRenderer shadeSprite;
    public SpriteRenderer fieldSprite;

    public MapFieldSpecial specialMapField;

	/// <summary>
	/// The type drawn last; MineralUnknown forces the next refresh to redraw.
	/// </summary>
	private MineralType prevFieldType = MineralType.MineralUnknown;

	

    public override void initAsField(int x, int y, bool canFinish)
    {

        specialMapField.parentField = this;

        fieldX = x;
        fieldY = y;

        refreshField();
    }

	public override void refreshField()
	{
		if (fieldY < 0) {						
			
			float distance = Vector3.Distance (MapSC.get ().getMapUI ().getPlayerStartPos (), new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y, 0.0f));
			//check distance
			if (Math.Abs (distance) >= MapSC.get ().MAP_MAX_DISTANCE + 1.0f) {

				// Cells at MAP_MAX_DISTANCE + 1 or farther from the player start get an opaque
				// black shade, and their back, ground and special objects are hidden.
				shadeSprite.color = new Vector4( 0f, 0f, 0f, 1.0f);				
				shadeSprite.gameObject.SetActive (true);
				
 				// Reset so that the cell redraws when it comes back in range.
 				prevFieldType = MineralType.MineralUnknown;

				setBack (false);
				setGround (false);
				setSpecial (false);
				return;
			}

			shadeSprite.gameObject.SetActive (false);

			fieldType = GameWorldHelper.getMapWorldField(fieldX, fieldY);

			if (fieldType == prevFieldType) {
				return; //no change
			}
			// prevFieldType stores the value read from the world, before updateMapLevel rewrites
			// fieldType, so the next comparison is raw value against raw value.
			prevFieldType = fieldType;
			specialMapField.resetFieldSpecial ();
			updateFieldForNewType ();
			return;
		}

		// Cells with y of zero or more show nothing.
		prevFieldType = MineralType.MineralUnknown;
		setBack (false);
 		shadeSprite.gameObject.SetActive (false);
		setGround (false);
		setSpecial (false);

	}

	private void updateMapLevel () {

		// Only the first matching rule applies. At map level 5, a type between 46 and 51 still
		// becomes MineralGroundOnly, but the two later rules no longer apply.
		int mapLevel = MapWorld.getUserMapLevel ();
		
		if(mapLevel < 6 && (byte)fieldType >= 46 && (byte)fieldType <= 51)
		{
			fieldType = MineralType.MineralGroundOnly;
			return;
		}
		if(mapLevel < 4)
		{
			if(fieldType == MineralType.MineralImmortal_Base || fieldType == MineralType.MineralBaseEmpty)
			{
				fieldType = MineralType.MineralGroundOnly;		
				return;
			}
		}
		if(mapLevel < 5 && fieldType == MineralType.MineralTeleport) {

			fieldType = MineralType.MineralEmpty;
			return;
		}


	}

    private void updateFieldForNewType()
    {
		setBack (true);

		updateMapLevel ();


        if (fieldType == MineralType.MineralEmpty || fieldType == MineralType.MineralDigging || fieldType == MineralType.MineralBaseEmpty)
        {
            setGround(false);
            setSpecial(false);
        }
        else if (fieldType == MineralType.MineralImmortal)
        {
            setGround(true);
            setSpecial(false);

			// Set after setGround, which resets the sprite to index 2.
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(1);

        }
		
		else if (fieldType == MineralType.MineralGroundOnly)
		{
			setGround(true);
			setSpecial(false);
		}
		else if (fieldType == MineralType.MineralTeleport)
		{
			setGround(false);
			setSpecial(true);
			specialMapField.teleport.SetActive(true);
		}
		else if (fieldType == MineralType.MineralHardToDestroy_1) {
			setGround(true);
			setSpecial(false);
			// Each hard-to-destroy variant keeps its own sprite only when setAsUnknownObstacle
			// returns false.
			if (setAsUnknownObstacle ()) {
				return;
			}
			fieldSprite.sprite = FactoryWorldEarthSprite.factory ().getGround (4);

		}
		else if (fieldType == MineralType.MineralHardToDestroy_2) {
			setGround(true);
			setSpecial(false);
 			if (setAsUnknownObstacle ()) {
				return;
			}
			fieldSprite.sprite = FactoryWorldEarthSprite.factory ().getGround (6);			
			
		}
		else if (fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_1) {
			setGround(true);
			setSpecial(false);
			if (setAsUnknownObstacle ()) {
				return;
			}
			fieldSprite.sprite = FactoryWorldEarthSprite.factory ().getGround (5);			
		}
		else if (fieldType == MineralType.MineralHardToDestroy_AlmostDestroyed_2) {
			setGround(true);
			setSpecial(false);
			if (setAsUnknownObstacle ()) {
				return;
			}
			fieldSprite.sprite = FactoryWorldEarthSprite.factory ().getGround (7);			
		}

        else
        {
            setGround(true);
			
			// The special object is shown only when MapFieldSpecial accepts the type.
			if(specialMapField.updateSpecialFieldForNewType(fieldType)) {
				setSpecial(true);
			} else {
				setSpecial(false);
			}
        }        
        
    }

	/// <summary>
	/// Below map level 1, a hard-to-destroy cell shows ground index 2 instead of its own sprite,
	/// and the method returns true.
	/// </summary>
	private bool setAsUnknownObstacle (){
		if(MapWorld.getUserMapLevel()>=1)
		{
			return false;
		}
		
		fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
		return true;
		
	}

    private void setGround(bool isEnabled)
    {
        // SetActive is called every time, and the sprite is reset to ground index 2 each time.
        groundObj.SetActive(isEnabled);
        fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
        
    }

    public void updateGroundSprite(Sprite newSprite)
    {
        // A null sprite hides the ground instead of assigning null.
        if(newSprite == null)
        {
            setGround(false);
            return;
        }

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
        // Built from the grid coordinates, not from the world transform.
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
