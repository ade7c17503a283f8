using System.Collections.Generic;

// The new dragon game's tables as GameRes loads them (Resources/Table): one class a table, one an
// item with the columns the code reads.

/// <summary>The symbols, in the order of their rows in the symbol table.</summary>
public enum SymbolType
{
    WILD,
    SCATTER,
    DRAGON,
    TURTLE,
    FISH,
    A,
    K,
}

/// <summary>The five reels, in the order of their rows in the reel probability table.</summary>
public enum ReelType
{
    REEL_1,
    REEL_2,
    REEL_3,
    REEL_4,
    REEL_5,
}

internal sealed class Language_FIVEDRAGONNEW : List<Language_FIVEDRAGONNEWItem> { }

internal sealed class Language_FIVEDRAGONNEWItem
{
    public int mID;
    public string enValue;
    public string thValue;
    public string inValue;
}

internal sealed class Sound_FiveDragonNew : List<Sound_FiveDragonNewItem> { }

internal sealed class Sound_FiveDragonNewItem
{
    public string mSoundName;
}

internal sealed class Dragon_SymbolNew : List<Dragon_SymbolNewItem> { }

internal sealed class Dragon_SymbolNewItem
{
    public string mShorthand;
    public string mIconSprite;
    public string mIconJackpot;
    public string mDragonWhite;
    public string mDragonRed;
    public string mDragonBlack;
    public string mDragonBlue;
    public string mDragonYellow;
    public string mSymbols;
}

internal sealed class Dragon_SymbolPoolNew : List<Dragon_SymbolPoolNewItem> { }

internal sealed class Dragon_SymbolPoolNewItem { }

internal sealed class Dragon_ReelProbabilityNew : List<Dragon_ReelProbabilityNewItem> { }

internal sealed class Dragon_ReelProbabilityNewItem { }
