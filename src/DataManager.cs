/// <summary>
/// Data kept across scenes, reached through Singleton<DataManager>.Instance.
/// </summary>
public class DataManager {
	public int nowStage;
}
