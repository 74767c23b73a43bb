// One table entry: a goods type and a count (pay table: type code from 0; kill awards: type counted from 1).
public class AwardStruct
{
	public int type;
	public int num;

	public int getMapType() { return type; }
}
