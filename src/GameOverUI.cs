/*
 * Fills the game-over panel from GameModel each time the panel is enabled, so TimeSurvived,
 * HighScore and NewHighScore must be set before it is activated.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{
	[SerializeField]
	private Text _secondsAmountText;
	[SerializeField]
	private Text _highScoreText;
	[SerializeField]
	private GameObject _newRecordText;

	[SerializeField]
	private Text _playLevelsText;

	void OnEnable()
	{
		// The "#0.0" format keeps one decimal and at least one integer digit, so 12.34 shows as
		// "12.3".
		_secondsAmountText.text = GameModel.TimeSurvived.ToString("#0.0") + " Seconds";
		_highScoreText.text = "Your Top Score: " + GameModel.HighScore.ToString("#0.0") + " seconds";
		_playLevelsText.text = GameModel.LevelIndexMax + " Levels";

		_newRecordText.SetActive(GameModel.NewHighScore);
	}

	// Update is called once per frame
	void Update()
	{

	}
}
