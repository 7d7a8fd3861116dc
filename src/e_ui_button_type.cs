using UnityEngine;

public enum e_ui_button_type 
{
    bar,            // Bar
    guild,          // Guild
    adventure,      // Adventure
    shop,           // Shop
    castle,         // Castle
    crusader,       // Crusader
    arena,          // Arena
    time_crack,     // Time Crack
    traing_area,    // Traing Area
    outland,        // Outland
    square,         // Square for Hunter

    /// <summary>
    /// max is 11, the count of buttons above it; add new buttons before it.
    /// </summary>
    max,
}
