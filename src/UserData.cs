/*
 * Default settings and progress for a new player: music and sound are on at full volume, energy
 * starts at 20, and colour id 0 is unlocked.
 */
using System.Collections.Generic;

public class UserData
{
    public bool musicOpen;

    public bool soundOpen;

    public float musicValue;

    public float soundValue;

    public int energyValue;

    public int newPassLevelID;

    public int nowSelColorID;

    public List<int> unlockColorID;

    public UserData()
    {
        musicOpen = true;
        soundOpen = true;
        musicValue = 1;
        soundValue = 1;
        energyValue = 20;
        unlockColorID = new List<int>();
        // nowSelColorID defaults to 0, so the unlocked colour 0 is also the one selected at the
        // start.
        unlockColorID.Add(0);
    }
}
