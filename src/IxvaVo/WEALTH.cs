/*
 * Serializable integer balances for three currencies: ruby, blood ruby and soul.
 */
using System;

namespace IxvaVo {
    [Serializable]
    public struct WEALTH {
        public int ruby;
        public int blood_ruby;
        public int soul;
    }
}
