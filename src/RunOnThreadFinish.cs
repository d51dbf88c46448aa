/// <summary>
/// Main-thread continuation: the finish callback of TORVOROThread.onStart and the action of a
/// TORVOROSyncThread timer.
/// </summary>
public delegate void RunOnThreadFinish();
