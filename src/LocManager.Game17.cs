using System;
using System.Collections.Generic;

public partial class LocManager
{
    private Dictionary<Type, LocManagerBase> providers = new Dictionary<Type, LocManagerBase>();

    /// <summary>The text of an id in a game's own text table (its provider T, loaded on first use), in the chosen language.</summary>
    internal string GetText<T>(int id) where T : LocManagerBase, new()
    {
        LocManagerBase provider;
        if (!providers.TryGetValue(typeof(T), out provider))
        {
            provider = new T();
            provider.Init();
            providers[typeof(T)] = provider;
        }
        return provider.GetText(id, UIDropDown.GetLanguageType());
    }
}
