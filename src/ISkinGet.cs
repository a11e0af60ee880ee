using System;

public interface ISkinGet
{
    /// <summary>
    /// Empty for the default look.
    /// </summary>
    string Skin { get; }

    event Action OnSkinChanged;
}
