/*
 * Serializable integer progress counters: PvP rank, level and experience points.
 */
using System;
using MelvoLor.Utility;

namespace IxvaVo {
    [Serializable]
    public struct LIFE_PROGRESS {

        public int PvP_RANK;

        public int LEVEL;

        public int EXP;

    }
}
