/*
 * Shows one game field cell from its MineralType and passes player actions on to the shared
 * FieldActionsScript. updateFieldMineral is the entry point: it tries the mineral, treasure,
 * special-treasure and special helpers in that order, and the first one that accepts the type
 * decides which of the ground, mineral and special child objects are active and which sprite they
 * show. Sprites come from FactoryWorldEarthSprite. Special cells hand their type to
 * fieldScript.setAs. The dig methods drive fieldDigAnim, which updateFieldMineral stops for every
 * type except MineralDigging.
 */
using UnityEngine;

public class FieldInsideScript : MonoBehaviour
{
    public GameObject groundObj;
    public GameObject mineralObj;
    public GameObject specialObj;
   
    public SpriteRenderer mineralSprite;
    public SpriteRenderer fieldSprite;

    public Animator fieldDigAnim;

	public FieldActionsScript fieldScript;
    
   



    public void updateFieldMineral(MineralType fieldType, Field parentMain)
    {
		// The parent is assigned only the first time, so later calls keep the first Field.
		if( fieldScript.parent == null) {
			fieldScript.parent = parentMain;
		}


		// fieldScript is disabled before every update, and setAs is called on it again only when
		// updateFieldAsSpecial accepts the type.
		fieldScript.disable();

		// A digging cell shows only ground and returns before disableDigFieldAnim, so a running
		// dig animation keeps playing.
		if (fieldType == MineralType.MineralDigging) {
			setGround(true);
			setSpecial(false);
			setMineral(false);
			return;
		}

		disableDigFieldAnim ();

		// The byte cast feeds the numeric ranges that the helpers check. A helper that returns
		// false because its sprite is null lets the next helper or the fallback branches handle
		// the type.
		if (updateFieldAsMineral((byte)fieldType)) {
			return;
		}

		if (updateFieldAsTreasure((byte)fieldType)) {
			return;
		}

		if (updateFieldAsSpecialTreasure((byte)fieldType)) {
			return;
		}
		
        setMineral(false);
        if (fieldType == MineralType.MineralEmpty || fieldType == MineralType.MineralBaseEmpty)
        {
            setGround(false);
            setSpecial(false);
        } else if (fieldType == MineralType.MineralImmortal){
			setGround(true);
			setSpecial(false);
			// This must come after setGround, which resets fieldSprite to ground index 2; set
			// before it, the index 3 sprite would be overwritten.
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(3);
		}
		else if (fieldType == MineralType.MineralGroundOnly){
			setGround(true);
			setSpecial(false);
			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);		
		}
        else
        {
            setGround(true);
			// updateFieldAsSpecial hides the ground itself for some types, so setGround(true) here
			// is only a default that it may override.
			if(updateFieldAsSpecial(fieldType)) {
				return;
			}
			setSpecial(false);

			fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);			

        }								

    }

	protected bool updateFieldAsTreasure(int fieldType) {

		// Types 31..45 map to treasure indices 0..14, so type 33 gives getTreasure(2).
		if (fieldType < 31 || fieldType > 45) {
			return false;
		}
		Sprite treasureSprite = FactoryWorldEarthSprite.factory().getTreasure(fieldType - 31);
		if (treasureSprite == null) {
			return false;
		}
		setGround(true);
		setSpecial(false);
		setMineral(true);
		mineralSprite.sprite = treasureSprite;			
		return true;
	}

	protected bool updateFieldAsSpecialTreasure(int fieldType) {
		
		// Types 46..51 map to special-treasure indices 0..5, so type 48 gives index 2.
		if (fieldType < 46 || fieldType > 51) {
			return false;
		}

		Sprite treasureSprite = FactoryWorldEarthSprite.factory().getSpecialTreasure(fieldType - 46);
		if (treasureSprite == null) {
			return false;
		}

		setGround(true);
		setSpecial(false);
		setMineral(true);
		mineralSprite.sprite = treasureSprite;			
		return true;
	}

	protected bool updateFieldAsMineral(int fieldType) {
		
		// The type is used directly as the mineral index, 0..30. The local variable hides the
		// field of the same name, which is why the assignment below uses this.
		if (fieldType < 0 || fieldType > 30) {
			return false;
		}
		Sprite mineralSprite = FactoryWorldEarthSprite.factory().getMineral(fieldType);
		if (mineralSprite == null) {
			return false;
		}

		setGround(true);
		setSpecial (false);
		setMineral (true);
		this.mineralSprite.sprite = mineralSprite;
		return true;
	}


	/// <summary>
	/// Returns true for the special kinds after it shows the special object and passes the type to
	/// fieldScript.setAs. The enum range checks rely on the numeric order of MineralType.
	/// MineralExplosion2, MineralDeath and the MineralSpecial kinds also hide the ground; the other
	/// kinds leave the ground as the caller set it.
	/// </summary>
	protected bool updateFieldAsSpecial(MineralType fieldType) {
		
		//201..204
		if ((byte)fieldType >= 201 && (byte)fieldType <= 204) {

			// Within this range, only MineralExplosion hides the ground.
			if (fieldType == MineralType.MineralExplosion) {
				setGround (false);
			}
			setSpecial (true);
			fieldScript.setAs (fieldType);
			return true;
		}

		if (fieldType == MineralType.MineralExplosion2) {

			setGround (false);
			setSpecial (true);
			fieldScript.setAs (fieldType);
			return true;
		}

		if (fieldType == MineralType.MineralDeath) {
			
			setGround (false);
			setSpecial (true);
			fieldScript.setAs (fieldType);
			return true;
		}

		///97..99
		if (fieldType >= MineralType.MineralSpecial_1 && fieldType <= MineralType.MineralSpecial_3) {

			setGround (false);
			setSpecial (true);
			fieldScript.setAs (fieldType);
			
			return true;
		}

		if (fieldType == MineralType.MineralWater_0) {

			setSpecial (true);
 			fieldScript.setAs (fieldType);
			return true;
		}

		///100..104
		if (fieldType >= MineralType.MineralBonus_0 && fieldType <= MineralType.MineralBonus_4) {

			setSpecial (true);
			fieldScript.setAs (fieldType);
 			return true;
		}

		///111..114
		if (fieldType >= MineralType.MineralPortal_0 && fieldType <= MineralType.MineralPortal_3) {

			fieldScript.setAs (fieldType);

			setSpecial (true);
			return true;
		}

		if (fieldType == MineralType.MineralImmortal_Base || fieldType == MineralType.MineralImmortal2) {
			setSpecial (true);
			fieldScript.setAs (fieldType);
			return true;
		}

		if (fieldType == MineralType.MineralMine_0 || fieldType == MineralType.MineralMine_1) {
		
			setSpecial (true);
			fieldScript.setAs (fieldType);
			return true;
		}

		if (fieldType == MineralType.MineralExplosionStone_0 || fieldType == MineralType.MineralExplosionStone_1) {
									
			setSpecial (true);
			fieldScript.setAs (fieldType);
			return true;
		}

		return false;
	}
   
    public virtual void checkActions(MineralType fieldType, int fieldX, int fieldY)
    {        											
		// Actions are ignored while the player's vertical speed is beyond 5 in either direction;
		// exactly 5 or -5 still passes.
		if( Player.playerSpeedY > 5.0f || Player.playerSpeedY<-5.0f) {
			return;
		}
	
		fieldScript.checkActions(fieldType, fieldX, fieldY);
    }


    protected void disableDigFieldAnim()
    {		
        // Returns early when the animator is already disabled, so repeated calls do nothing.
        if (!fieldDigAnim.enabled)
        {
            return;
        }
        fieldDigAnim.StopPlayback();
        fieldDigAnim.enabled = false;
    }


    /// <summary>
    /// Always resets fieldSprite to ground index 2, so a caller that wants another ground sprite
    /// must set it after this call. SetActive is called only when the state changes.
    /// </summary>
    protected void setGround(bool isEnabledd)
    {
        if (groundObj.activeSelf != isEnabledd)
        {
            groundObj.SetActive(isEnabledd);
        }
		fieldSprite.sprite = FactoryWorldEarthSprite.factory().getGround(2);
    }
    protected void setMineral(bool isEnabledd)
    {
        if (mineralObj.activeSelf != isEnabledd)
        {
            mineralObj.SetActive(isEnabledd);
        }
    }
    protected void setSpecial(bool isEnabledd)
    {        
		// manualDeteach runs on every hide, even when specialObj is already inactive.
		if (!isEnabledd) {
			fieldScript.manualDeteach();			
		}
        if (specialObj.activeSelf != isEnabledd)
        {
            specialObj.SetActive(isEnabledd);
        }
    }

	/// <summary>
	/// Each dig method enables the animator, sets its speed and restarts the named state on layer 0
	/// from normalized time 0.
	/// </summary>
	public void digDown(float speed) {
		fieldDigAnim.enabled = true;
		fieldDigAnim.speed = speed;
		fieldDigAnim.Play("Down", 0, 0.0f);
	}
	public void digLeft(float speed) {

		fieldDigAnim.enabled = true;
		fieldDigAnim.speed = speed;
		fieldDigAnim.Play("Left", 0, 0.0f);
	}
	public void digRight(float speed) {

		fieldDigAnim.enabled = true;
		fieldDigAnim.speed = speed;
		fieldDigAnim.Play("Right", 0, 0.0f);
	}

	public void stopDigging() {
		// The reset trigger is set before the animator is disabled.
		fieldDigAnim.SetTrigger("reset");
		disableDigFieldAnim ();
	}

}
