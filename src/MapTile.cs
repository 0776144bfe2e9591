/*
 * Byte codes for map tiles; most members have values set explicitly in hex.
 */
namespace RALDATIA
{
    public enum MapTile : byte
    {
        NONE = 0,
        Open = 0x17,
        Table = 0x1A,
        Chair = 0x1B,
        CloudKill = 0x1C,
        StinkCloud = 0x1E,
        /// <summary>
        /// TombStone and TREETOPBASE both equal 0x1F, so a tile byte of 0x1F cast to this enum
        /// cannot tell them apart.
        /// </summary>
        TombStone = 0x1F,
        TREETOPBASE = 0x1F,
        TRUNKBASE = 0x24,
        LOGBASE = 0x29,
        GRASSBASE = 0x2B,
        BUSHBASE = 0x2F,
        ROCKBASE = 0x31,
        PEBBLEBASE = 0x36,
        SWAMPBASE = 0x39,
        RIVERBASE = 0x3B,
        BRIDGEBASE = 0x3F
    }
}
