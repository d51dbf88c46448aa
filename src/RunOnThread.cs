/// <summary>
/// Work handed to TORVOROThread: the body of onStart (runs on a worker thread) or the callback of
/// onPostStart (runs on the main thread).
/// </summary>
public delegate void RunOnThread();
