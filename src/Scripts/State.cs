/// <summary>
/// Five states valued zero to four in declaration order.
/// </summary>
public enum State
{
    Initial,
    Starting,
    Playing,
    Ended,
    Won
}
