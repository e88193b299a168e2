/// <summary>
/// Kinds of quiz. NONE comes first (= 0): a received type of 0 means nothing was received.
/// </summary>
public enum QUIZ_TYPE
{
	NONE,
	LOGO_QUIZ,
	SLOGAN_QUIZ,
	MINIMALIST_QUIZ,
	EXPERT_QUIZ
}
