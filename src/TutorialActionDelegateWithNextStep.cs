/// <summary>
/// Action bound to a tutorial step; it runs before the step is shown or when it moves on.
/// </summary>
public delegate void TutorialActionDelegateWithNextStep();
