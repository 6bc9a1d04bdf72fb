/// <summary>
/// String names for the gesture directions that GuideNodeLayer.PlayGesturesNode switches on.
/// </summary>
public class GesturesTypeString
{
	public const string Left = "left";
	public const string Right = "right";
	public const string Top = "top";
	public const string Down = "down";
	public const string LeftOblique = "leftOblique";
    
}
