// Stand-in for 2D Toolkit's tk2dSystem (own code, written from the game's calls): the chosen asset
// platform ("1x", "2x" ...), which picks sprite resolution in 2D Toolkit and nothing else here.
public class tk2dSystem
{
	public static string CurrentPlatform { get; set; } = "1x";
}
