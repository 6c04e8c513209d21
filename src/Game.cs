/// <summary>
/// A serializable holder whose constructor creates a fresh HighScore.
/// </summary>
[System.Serializable]
public class Game 
{
	public static Game current;
	public HighScore score;

	public Game ()
	{
		score = new HighScore ();
	}
}
