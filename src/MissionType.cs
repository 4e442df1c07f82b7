// Kind of a mission node (one per Task_* node kind).
public enum MissionType
{
	Guide,
	Land,
	Ladder,
	MoveObjs,
	PutOutFire,
	ReleasePeople,
	ThrowBoat,
	ThrowGoods
}
