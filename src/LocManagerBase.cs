/// <summary>
/// Contract for localization sources mapping integer ids to per-language text and sound names, plus
/// game type.
/// </summary>
abstract class LocManagerBase
{
    ~LocManagerBase()
    {
    }
    abstract internal void Init();

    abstract internal GameConst.GameType GetGameName();

    abstract internal string GetText(int id, LanguageType type);

    abstract internal string GetSoundName(int id);
}
