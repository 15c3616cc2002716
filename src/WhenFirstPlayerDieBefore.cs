/// <summary>
/// A TutorialWindow whose Close ends the TutorialName field matching this class name.
/// </summary>
public class WhenFirstPlayerDieBefore : TutorialWindow
{
}
