/*
 * Dialogue text keys; None is 0, so the intro lines run from 1 to 9.
 */
namespace DialogueDatabase {
	public enum DialogueText {

		None,
		Dialogue_Intro_01,
		Dialogue_Intro_02,
		Dialogue_Intro_03,
		Dialogue_Intro_04,
		Dialogue_Intro_05,
		Dialogue_Intro_06,
		Dialogue_Intro_07,
		Dialogue_Intro_08,
		Dialogue_Intro_09
	}
}
