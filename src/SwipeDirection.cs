/// <summary>
/// Direction of a recognised swipe.
/// </summary>
public enum SwipeDirection
{
	Up, Down, Left, Right
}
