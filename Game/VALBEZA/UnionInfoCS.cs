/*
 * Plain data holder for union settings: name, type, icon, title and three limits.
 */
using ProtocolClient;

namespace VALBEZA
{
public class UnionInfoCS
{
    public string unionname;
    public int uniontype;
    public int iconid;
	public string title;
    public int limitpoints;
    public int limitposition;
    public int limitperson;
}
}
