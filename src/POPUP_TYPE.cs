/// <summary>
/// The hint a ButtonPopup asks to confirm.
/// </summary>
public enum POPUP_TYPE
{
	HINT_SHOW_CLUE_1,
	HINT_SHOW_CLUE_2,
	HINT_BOMB,
	HINT_SHOW_LETTER,
	HINT_SKIP_RIDDLE
}
