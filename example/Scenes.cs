/// <summary>
/// The scenes of the build, by the indices the scripts load: 0 loading, 1 menu, 2 SiFi run,
/// 3 Village run, 4 intro movie, 5 lobby, 6 the race.
/// </summary>
public static partial class Scenes
{
	public static void Build (int index)
	{
		switch (index) {
		case 0: BuildLoading (); break;
		case 1: BuildMenu (); break;
		case 2: BuildRun (2); break;
		case 3: BuildRun (3); break;
		case 4: BuildMovie (); break;
		case 5: BuildLobby (); break;
		case Host.RaceScene: BuildRace (); break;
		}
	}
}
