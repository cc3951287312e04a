/// <summary>
/// Resource-folder prefixes that callers join with an asset name for Resources.Load, such as
/// PATH_MONSTER plus a monster id from the level XML, or PATH_XML_MONSTER plus "monster" and the
/// level number.
/// </summary>
public class PathConst {

	public const string PATH_PREFAB="Prefabs/";
	public const string PATH_BULLETS="Prefabs/Bullets/";
	public const string PATH_CHARACTER="Prefabs/Character/";
	public const string PATH_MONSTER="Prefabs/Monsters/";
	public const string PATH_SYS="Prefabs/System/";
	public const string PATH_ICON="Prefabs/Icon/";
	public const string PATH_EFFECT="Prefabs/Effect/";
	public const string PATH_UI="Prefabs/UI/";
	public const string PATH_EVA="Prefabs/Eva/";
	public const string PATH_BG="Prefabs/Background/";
	public const string PATH_XML="Xml/";
	public const string PATH_XML_BULLETS="Xml/Bullets/";
	public const string PATH_XML_MONSTER="Xml/Monsters/";
	public const string PATH_MUSIC = "Music/";
}
