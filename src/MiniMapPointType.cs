// What a minimap point marks: the player's car or a mission target of that kind.
public enum MiniMapPointType
{
	Car,
	Guide,
	Land,
	Ladder,
	MoveObjs,
	PutOutFire,
	ReleasePeople,
	ThrowBoat,
	ThrowGoods
}
