/*
 * Shows a kill count as "x" plus the number, such as "x42", and drops the font from 80 to 45 above
 * 999.
 */
using UnityEngine;
using UnityEngine.UI;

public class KillsStatsLabel : MonoBehaviour
{
    [SerializeField]
    private Text _text;

	public void SetNumber(int killCount)
    {
        _text.text = "x" + killCount;

        if (killCount > 999)
        {
            _text.fontSize = 45;
        }
        else
        {
            _text.fontSize = 80;
        }
    }
}
