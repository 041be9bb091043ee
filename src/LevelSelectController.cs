/// <summary>
/// Coin label of the level select panel.
/// </summary>
public class LevelSelectController : CharSelectController 
{
}
