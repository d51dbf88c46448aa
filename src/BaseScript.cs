using UnityEngine;

/// <summary>
/// The base script.
/// </summary>
public class BaseScript : MonoBehaviour 
{
	public GameObject fullBase;
	public GameObject destroyedBase;
	/// <summary>
	/// Tags are compared by hash, so this must match the player object's tag exactly.
	/// </summary>
	private int playerTag = "Player".GetHashCode();
	private bool isBuild = false;
	private int baseId = 0;
	private TORVOROStartStopAnimationScript baseAnimations = null;
	
	//popualte when base is active
	public GameObject[] objectWhenBaseIsActive;
	//popualte when base is inactive
	public GameObject[] objectWhenBaseIsInactive;
	//opcjonalne
	public RapidStartStopParticleScript buildBaseParticle;


	/// <summary>
	/// Gets the base identifier.
	/// </summary>
	/// <returns>The base identifier.</returns>
	public int getBaseId() 
	{
		return baseId; 
	}


	/// <summary>
	/// Builds the base in.
	/// </summary>
	/// <param name="id">Identifier.</param>
	/// <param name="isBuilded">Is builded.</param>
	public void buildBaseIn(int id, bool isBuilded)
	{
        if (buildBaseParticle != null) {
			buildBaseParticle.stopParticles();
		}

		this.isBuild = isBuilded;
		baseId = id;
		if (isBuilded) { setBaseAsFinish(); } 
		else { setBaseAsUnfinish(); }

		// setBaseAsFinish already starts the idle animation, so a built base starts it twice.
		if (isBuilded) {
			playIdleAnimation();
		} else {
			stopAllAnimations();
		}
	}	

    public void firstTimeBuild(OnEndParticleSystemDelegate delegateEnd)
    {
        if (buildBaseParticle != null) {
            buildBaseParticle.playParticles(delegateEnd);
        }
    }

	/// <summary>
	/// Sets the state for objects.
	/// </summary>
	/// <param name="isBaseActive">If set to <c>true</c> is base active.</param>
	private void setStateForObjects(bool isBaseActive) 
	{
		// Unbuilt bases leave the active and inactive object lists as they are.
		if (!isBuild) { return;}
		if (objectWhenBaseIsActive != null) {
			for (int i = 0; i < objectWhenBaseIsActive.Length; ++i) {
				objectWhenBaseIsActive[i].SetActive(isBaseActive);
			}
		}
		if (objectWhenBaseIsInactive != null) {
			for (int i = 0; i < objectWhenBaseIsInactive.Length; ++i) {
				objectWhenBaseIsInactive[i].SetActive(!isBaseActive);
			}
		}
	}

	/// <summary>
	/// Plaies the idle animation.
	/// </summary>
	private void playIdleAnimation() 
	{
		setStateForObjects(false);
		// The animation component is fetched lazily; a base without one skips animation but still
		// updates its objects.
		if (baseAnimations == null) {
			baseAnimations = GetComponent<TORVOROStartStopAnimationScript>();
		}
		if (baseAnimations == null) {
			return;
		}
        baseAnimations.playAnimations("IdleBlink", WrapMode.Loop);
	}

	/// <summary>
	/// Plaies the inside animation.
	/// </summary>
	private void playInsideAnimation()
	{
		setStateForObjects(true);
		if (baseAnimations == null) {
			baseAnimations = GetComponent<TORVOROStartStopAnimationScript>();
		}
		if (baseAnimations == null) {
			return;
		}
		baseAnimations.playAnimations("LightBlink", WrapMode.Loop);
	}

	/// <summary>
	/// Stops all animations.
	/// </summary>
	private void stopAllAnimations() 
	{
		setStateForObjects(false);
		if (baseAnimations == null) {
			baseAnimations = GetComponent<TORVOROStartStopAnimationScript>();
		}
		if (baseAnimations == null) {
			return;
		}
		baseAnimations.stopAnimations();
	}

	/// <summary>
	/// Sets the base as finish.
	/// </summary>
	private void setBaseAsFinish() 
	{
		if (this.fullBase != null) {
			this.fullBase.SetActive(true);
		}
		if (this.destroyedBase != null) {
			this.destroyedBase.SetActive(false);
		}
		playIdleAnimation();
	}

	/// <summary>
	/// Sets the base as unfinish.
	/// </summary>
	private void setBaseAsUnfinish() 
	{
		if (this.fullBase != null) {
			this.fullBase.SetActive(false);
		}
		if (this.destroyedBase != null) {
			this.destroyedBase.SetActive(true);
		}
	}

	/// <summary>
	/// Raises the trigger stay2 d event.
	/// </summary>
	/// <param name="coll">Coll.</param>
	private void OnTriggerStay2D(Collider2D coll) 
	{
		int tagValue = coll.gameObject.tag.GetHashCode();
		if (tagValue == playerTag) {
			InGameController.getPlayer().updateIfIsInsideBase(isBuild);
			// A built base shows the enter button, an unbuilt one the build button.
			UIController.updateVisibilityForBaseButtons(!isBuild, isBuild);
			playInsideAnimation();
		}
	}

	/// <summary>
	/// Raises the trigger exit2 d event.
	/// </summary>
	/// <param name="coll">Coll.</param>
	private void OnTriggerExit2D(Collider2D coll) 
	{
		int tagValue = coll.gameObject.tag.GetHashCode();
		if (tagValue == playerTag) {
			InGameController.getPlayer().updateIfIsInsideBase(false);
			// Both base buttons are hidden when the player leaves.
			UIController.updateVisibilityForBaseButtons(false, false);
			playIdleAnimation();
		}
	}
}
