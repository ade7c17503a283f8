/// <summary>
/// Holds the FiveDragonNew text, sound, symbol, symbol-pool and reel-probability tables, which Init
/// loads through GameRes, and answers lookups against them. Until Init runs, the lists are empty,
/// so the lookups return "xx", string.Empty or null. Text is found by matching mID. Sound, symbol
/// and reel lookups use the id or enum value as a list position.
/// </summary>
internal class SymbolPoolLocManager : LocManagerBase
{
  private System.Collections.Generic.List<Language_FIVEDRAGONNEWItem> languageItems = new System.Collections.Generic.List<Language_FIVEDRAGONNEWItem>();
  private System.Collections.Generic.List<Sound_FiveDragonNewItem> soundItems = new System.Collections.Generic.List<Sound_FiveDragonNewItem>();
  private System.Collections.Generic.List<Dragon_SymbolNewItem> symbolItems = new System.Collections.Generic.List<Dragon_SymbolNewItem>();
  private System.Collections.Generic.List<Dragon_SymbolPoolNewItem> symbolPoolItems = new System.Collections.Generic.List<Dragon_SymbolPoolNewItem>();
  private System.Collections.Generic.List<Dragon_ReelProbabilityNewItem> reelProbabilityItems = new System.Collections.Generic.List<Dragon_ReelProbabilityNewItem>();

  internal override GameConst.GameType GetGameName()
  {
    return GameConst.GameType.FiveDragonNew;
  }

  internal override string GetSoundName(int id)
  {
    // The id is a position in the list, not a table id. Positions at or past the list length
    // return the placeholder "xx".
    if (id < this.soundItems.Count)
      return this.soundItems[id].mSoundName;
    return "xx";
  }

  internal override string GetText(int id, LanguageType language)
  {
    // This is a linear search for the first row whose mID matches, so any later duplicates are
    // never reached. A missing id, or a language with no case below, returns string.Empty.
    int index = this.languageItems.FindIndex(item => item.mID == id);
    if (index != -1)
    {
      switch (language)
      {
        case LanguageType.KEY_EN:
          return this.languageItems[index].enValue;
        case LanguageType.KEY_TH:
          return this.languageItems[index].thValue;
        case LanguageType.KEY_IN:
          return this.languageItems[index].inValue;
      }
    }
    return string.Empty;
  }

  public Dragon_SymbolPoolNewItem[] GetSymbolPools()
  {
    // Returns a new array each call. Its items are the same objects held in the list.
    return this.symbolPoolItems.ToArray();
  }

  public string[] GetSymbolInfo(SymbolType symbol)
  {
    int row = (int) symbol;

    // The enum value is the row. The nine entries come in a fixed order, with mShorthand at 0 and
    // mSymbols at 8.
    if (row < this.symbolItems.Count)
      return new string[9]
      {
        this.symbolItems[(int) symbol].mShorthand,
        this.symbolItems[(int) symbol].mIconSprite,
        this.symbolItems[(int) symbol].mIconJackpot,
        this.symbolItems[(int) symbol].mDragonWhite,
        this.symbolItems[(int) symbol].mDragonRed,
        this.symbolItems[(int) symbol].mDragonBlack,
        this.symbolItems[(int) symbol].mDragonBlue,
        this.symbolItems[(int) symbol].mDragonYellow,
        this.symbolItems[(int) symbol].mSymbols
      };
    return null;
  }

  internal override void Init()
  {
    // Each list is read from GameRes right after its own table is loaded, pairing one LoadTable
    // call with one GetList call per table.
    LMMonoSingleton<GameRes>.GetInstance().LoadTable<Language_FIVEDRAGONNEW, Language_FIVEDRAGONNEWItem>("Language_fivedragonnew", false, false);
    this.languageItems = LMMonoSingleton<GameRes>.GetInstance().GetList<Language_FIVEDRAGONNEWItem>();
    LMMonoSingleton<GameRes>.GetInstance().LoadTable<Sound_FiveDragonNew, Sound_FiveDragonNewItem>("5DragonNewSound", false, false);
    this.soundItems = LMMonoSingleton<GameRes>.GetInstance().GetList<Sound_FiveDragonNewItem>();
    LMMonoSingleton<GameRes>.GetInstance().LoadTable<Dragon_SymbolNew, Dragon_SymbolNewItem>("DragonNewSymbols", false, false);
    this.symbolItems = LMMonoSingleton<GameRes>.GetInstance().GetList<Dragon_SymbolNewItem>();
    LMMonoSingleton<GameRes>.GetInstance().LoadTable<Dragon_SymbolPoolNew, Dragon_SymbolPoolNewItem>("DragonNewSymbolPool", false, false);
    this.symbolPoolItems = LMMonoSingleton<GameRes>.GetInstance().GetList<Dragon_SymbolPoolNewItem>();
    LMMonoSingleton<GameRes>.GetInstance().LoadTable<Dragon_ReelProbabilityNew, Dragon_ReelProbabilityNewItem>("DragonNewReelProbability", false, false);
    this.reelProbabilityItems = LMMonoSingleton<GameRes>.GetInstance().GetList<Dragon_ReelProbabilityNewItem>();
  }

  public string[] GetSymbolShorthands()
  {
    // The shorthands are in row order, so index i matches the symbol whose enum value is i in
    // GetSymbolInfo.
    string[] strArray = new string[this.symbolItems.Count];
    for (int index = 0; index < strArray.Length; ++index)
      strArray[index] = this.symbolItems[index].mShorthand;
    return strArray;
  }

  public Dragon_ReelProbabilityNewItem GetReelProbability(ReelType reel)
  {
    // A reel past the end of the table returns null rather than throwing.
    if ((int) reel < this.reelProbabilityItems.Count)
      return this.reelProbabilityItems[(int) reel];
    return null;
  }

  public int GetSymbolCount()
  {
    return this.symbolItems.Count;
  }
}
