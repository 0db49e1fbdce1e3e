public enum Mode
{
    NormalMode,
    MatchMode,
    InfiniteMode,
    PayMode
}
