/*
 * Elysium holds its first zone, a named area with a description and a string-keyed dictionary of
 * Entity objects.
 */
using System.Collections.Generic;

namespace IxvaVo {
    public struct Elysium {
        public Elysium_Zone1_TheBeginnersBridge ZoneOne_SectionOne;
    }
    
    public struct Elysium_Zone1_TheBeginnersBridge {
        public string _name;
        public string _description;
        public Dictionary<string, Entity> GameWorld_UsersEntities_Dictionary;
    }
}
