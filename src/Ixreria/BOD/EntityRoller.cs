/*
 * Turns a spawn table into the entity IDs for one chunk: one roll from the special list, then
 * normal rolls for the rest of the requested amount. Both lists are built from the table on first
 * use and kept for the roller's lifetime.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Ixreria.BOD
{
    public class EntityRoller
    {
        BaseEntitySpawnTable table;
        SpawnConfigList normalList;
        SpawnConfigList specialList;

        List<string> ids;
        
        public EntityRoller(BaseEntitySpawnTable table)
        {
            this.table = table;
        }
        
        public List<string> Spawn(int rollAmount)
        {
            ids = new List<string>();

            string specialID = SpawnSpecial();
            Add(specialID);
            
            // An unlocked special takes one normal slot. With rollAmount 3 and a real special, the
            // result is that special plus two normal rolls; a locked or empty special still leaves
            // three normal rolls.
            if(IsNonEmptyEntity(specialID)) rollAmount--;

            for(int i = 0; i < rollAmount; ++i)
            {
                string rolledID = SpawnNormal();
                Add(rolledID);
            }

            return ids;
        }

        private bool IsNonEmptyEntity(string id)
        {
            return !string.IsNullOrEmpty(id) && id != "Empty";
        }

        private void Add(string ID)
        {
            if(string.IsNullOrEmpty(ID)) return;
            
            ids.Add(ID);
        }

        string SpawnNormal()
        {
            if(normalList == null)
                normalList = new SpawnConfigList(table.Normals);
            return normalList.Next;
        }

        string SpawnSpecial()
        {
            if(specialList == null)
                specialList = new SpawnConfigList(table.Specials);
            
            // check if unlocked
            var ID = specialList.Next;
            if(!Blackboard.Unlockables.HasEnemy(ID))
            {
                // if not unlocked, convert to empty
                ID = "Empty";
            }
            
            return ID;
        }
    }
}
