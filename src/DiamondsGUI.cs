/// <summary>
/// Drives three reward packs whose taken flags live in the PlayerPrefs keys reward_new_0 to
/// reward_new_2, where 1 means taken, mirrored in buttonsState with true meaning available. Each
/// show refreshes counters, rewinds the scroll view, recomputes flags and timer, then sets up the
/// buttons; without a timerScript they are only set up as plain shop buttons. Taking a pack stores
/// its flag, starts the free money cooldown if none is running, rebuilds the timer and saves
/// config. While a pack is taken and the cooldown has time left, a countdown shows; when it ends,
/// or when none runs, all flags are cleared.
/// </summary>
public class DiamondsGUI : TORVOROGuiPanelInterface {

    public TORVOROButtonBaseScript[] buttonsBuying;
    public UIScrollView scrollView;
    public UnityEngine.GameObject timeLeftObj;
    public UnityEngine.GameObject textObj;
    public RapidTimerScript timerScript;
    private bool[] buttonsState = new bool[] { true, true, true };
	
    void scrollToMoney() {
    if (this.scrollView == null) {
      return;
    }

    this.scrollView.ResetPosition();
    this.scrollView.UpdatePosition();
    }


    public override void onShowUpdate() {
    base.onShowUpdate();
    this.updateCounters();
    this.scrollToMoney();
    this.updateTotalTimer();
    this.refreshPackButtons();
    }

    private void refreshPackButtons() {
    // button 0 = free pack
    // 1..2 packs for money
    if (this.timerScript == null) {
      //its shop button version
      for (var i = 0; i < buttonsBuying.Length; i++) {
        if (buttonsBuying[i] != null) {
          buttonsBuying[i].initAs(i, this);
        }

      }
      return;
    }

    ((BtnDailyFreePackScript)this.buttonsBuying[0]).initAs(0, this);
    ((BtnDailyFreePackScript)this.buttonsBuying[0]).updateStateAs(this.buttonsState[0]);

    for (var i = 1; i < buttonsBuying.Length; i++) {
      if (this.buttonsBuying[i] != null) {
        ((BtnPacksScript)this.buttonsBuying[i]).initAs(i, this);
        ((BtnPacksScript)this.buttonsBuying[i]).updateStateAs(this.buttonsState[i]);
      }

    }
    }

    public override void onNotifyFromButton(int btnID, int actionID) {
    this.updateCounters();
    this.takeRewardFor(btnID);
    this.updateTotalTimer();
    GC.get().saveConfig();
    }

    public void onClaimFreeMoney() {
    // Presses pack 0 in code and then runs the same take path as a button click.
    this.buttonsBuying[0].onClickedButton();
    this.onNotifyFromButton(0, 0);
    }

    private void updateTotalTimer() {
    if (this.timeLeftObj == null) {
      return;
    }

    var anyTaken = false;

    // Flags are reread from PlayerPrefs each time, so they survive restarts.
    for (var i = 0; i < 3; i++) {
      this.buttonsState[i] = !this.isRewardTakenFor(i);
      if (anyTaken == false && this.buttonsState[i] == false) {
        anyTaken = true;
      }

    }

    var timeNeeded = GC.game().getFreeRewardTimeToRewardsInSecFor(GameData.FreeRewardIDs.Money);

    // With no pack taken, or with NO_FREE_REWARD_TIME or no seconds left, the else branch clears
    // every flag and shows the text instead.
    if (anyTaken == true && timeNeeded != DiggerGameConfig.NO_FREE_REWARD_TIME && timeNeeded > 0) {
      //modify packs
      this.textObj.SetActive(false);
      this.timeLeftObj.SetActive(true);
      // When the countdown ends, the flags are cleared and the method runs again to switch back to
      // the text view.
      timerScript.startTimerFrom(timeNeeded, () => {
        //enable all free claim. set non claimed - claim afgter this scrfipt
        this.clearAllRewards();

        this.updateTotalTimer();
      });
    }
    else {
      this.clearAllRewards();

      timerScript.finishTimer();
      this.timeLeftObj.SetActive(false);
      this.textObj.SetActive(true);
    }

    ((BtnDailyFreePackScript)this.buttonsBuying[0]).updateStateAs(this.buttonsState[0]);
    ((BtnPacksScript)this.buttonsBuying[1]).updateStateAs(this.buttonsState[1]);
    ((BtnPacksScript)this.buttonsBuying[2]).updateStateAs(this.buttonsState[2]);
    }

    private bool isRewardTakenFor(int i) {
    var taken = UnityEngine.PlayerPrefs.GetInt("reward_new_" + i, 0);
    if (taken == 0) {
      return false;
    }

    return true;
    }

    private void takeRewardFor(int i) {
    UnityEngine.PlayerPrefs.SetInt("reward_new_" + i, 1);

    //free reward for other reward time
    var time = GC.game().getFreeRewardTimeToRewardsInSecFor(GameData.FreeRewardIDs.Money);
    // Only a pack taken while no cooldown runs starts the cooldown; later packs taken during the
    // same cooldown leave it unchanged.
    if (time == DiggerGameConfig.NO_FREE_REWARD_TIME || time <= 0) {
      //when time - means that this pack is taken from timer. restart timer.
      //restart 1H_TIME for all claims except claimed ones
      GC.game().claimFreeRewardAndSetFor(GameData.FreeRewardIDs.Money);
    }

    }

    private void clearAllRewards() {
    UnityEngine.PlayerPrefs.SetInt("reward_new_" + 0, 0);
    UnityEngine.PlayerPrefs.SetInt("reward_new_" + 1, 0);
    UnityEngine.PlayerPrefs.SetInt("reward_new_" + 2, 0);
    this.buttonsState = new bool[] { true, true, true };
    }
}
