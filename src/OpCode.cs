/*
 * Byte values for script instructions. Every member has an explicit value, so reordering the lines
 * leaves the codes unchanged, but editing a number changes what that byte means. The codes run
 * without a break from 0 to 65. A second block runs from 100 to 117, and the top two byte values,
 * 0xFE and 0xFF, are set apart from both blocks.
 */
using System;

namespace RALDATIA
{
    /// <summary>
    /// These opcodes are listed in the opcode table parser through
    /// the DepRegistryScriptTable of the MapList
    /// </summary>
    public enum OpCode : byte
    {
        DoExit = 0,
        DoGoto = 1,
        DoGosub = 2,
        DoCompare = 3,
        DoMathAdd = 4,
        DoMathSubtract = 5,
        DoMathDivide = 6,
        DoMathMultiply = 7,
        DoRnd = 8,
        DoSave = 9,
        DoLoadChr = 0x0A,
        DoLoadMonster = 0x0B,
        DoSetupMonster = 0x0C,
        DoApprch = 0x0D,
        DoPic = 0x0E,
        DoInputNum = 0x0F,
        DoInputStr = 0x10,
        DoPrint = 0x11,
        DoPrintReset = 0x12,
        DoReturn = 0x13,
        DoCompand = 0x14,
        DoVerticalMenu = 0x15,
        DoBranchEQ = 0x16,
        DoBranchNE = 0x17,
        DoBranchLT = 0x18,
        DoBranchGT = 0x19,
        DoBranchLE = 0x1A,
        DoBranchGE = 0x1B,
        DoClearMonsters = 0x1C,
        DoPartyStrength = 0x1D,
        DoCheckParty = 0x1E,
        /// <summary>
        /// Filler31 occupies 0x1F, so the codes from 0 to 0x2B have no gap.
        /// </summary>
        Filler31 = 0x1F,
        DoNewEcl = 0x20,
        DoLoadFileMap = 0x21,
        DoPartySur = 0x22,
        DoSurprize = 0x23,
        DoCombat = 0x24,
        DoOnGoto = 0x25,
        DoOnGosub = 0x26,
        DoTreasure = 0x27,
        DoRob = 0x28,
        DoEncounterMenu = 0x29,
        DoGetTable = 0x2A,
        DoHorizontalMenu = 0x2B,
        /// <summary>
        /// From here on, values are written in decimal but continue the count: 0x2B is 43, and
        /// DoParlay is 44.
        /// </summary>
        DoParlay = 44,
        DoCall = 45,
        DoDamage = 46,
        DoBitOperationsAnd = 47,
        DoBitOperationsOr = 48,
        DoSpriteOff = 49,
        DoFindItem = 50,
        DoPrintReturn = 51,
        DoEclClock = 52,
        DoSaveTable = 53,
        DoAddNPC = 54,
        DoLoadFileWall = 55,
        DoProgram = 56,
        DoWho = 57,
        iDoDelay = 58,
        DoSpell = 59,
        DoProt = 60,
        DoClearBox = 61,
        DoDump = 62,
        DoFindSpec = 63,
        DoDestroy = 64,
        DoAddExp = 65,

        /// <summary>
        /// NewOpCodes marks the start of the second block at 100, leaving 66 to 99 unassigned; the
        /// block's instructions begin at 101.
        /// </summary>
        NewOpCodes = 100,
        DoFindItemById = 101,
        DoDestroyItemById = 102,
        DoStepBack = 103,
        DoAddItemTreasure = 104,
        DoSetPos = 105,
        DoComparePos = 106,
        DoComparePrevPosA = 107,
        DoComparePrevPosXY = 108,
        DoComparePrevPosAXY = 109,
        DoCompareRank = 110,
        DoBuyCrystalItem = 111,
        DoOnOffsetGoto = 112,
        DoOnOffsetGosub = 113,

        /// <summary>
        /// The four flag opcodes, 114 to 117, pair with the server-flag and character-flag get and
        /// set calls on the handler interface.
        /// </summary>
        DoSetServerFlag = 114,
        DoGetServerFlag = 115,
        DoSetCharFlag = 116,
        DoGetCharFlag = 117,

        /// <summary>
        /// Bytes and String take the two highest byte values, above every instruction code.
        /// </summary>
        Bytes = 0xFE,
        String = 0xFF
    }
}
