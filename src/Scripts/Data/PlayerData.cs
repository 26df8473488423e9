/*
 * Groups the player's data into seven sections, each created when a PlayerData is constructed, so
 * none starts null.
 */
namespace WELRINOR
{
	/// <summary>
	/// 玩家数据
	/// </summary>
	public class PlayerData
	{
		public HeroData Hero = new HeroData ();
		public PlayData Play = new PlayData ();
		public DeskData Desk = new DeskData ();
		public MazeData Maze = new MazeData ();
		public TreaData Trea = new TreaData ();
		public LogsData Logs = new LogsData ();
		public CityData City = new CityData ();
	}
}
