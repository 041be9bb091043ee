/// <summary>
/// What a slot of a block lane holds: nothing, a train, a slant train or a barigade.
/// </summary>
public enum ItemType
{
	None, Train, SlantTrain, Barigade
}
