using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Jobs
{
    // Weapons (the arsenal's weapon list built from the shop's commodities).
    public class Job23_WeaponTests
    {
        [Fact]
        public void WeaponList_HoldsWeaponCommoditiesAndFindsTheSelectedOne()
        {
            NetSupport.Boot();
            ssPlayerProfile profile = ssPlayerProfile.Instance;
            // Type 6 rows are the weapons that get listed, and 902 has another type.
            foreach (var (id, type) in new[] { (901, 6), (902, 3), (903, 6), (904, 6) })
            {
                profile.m_CommodityData[(uint)id] = new SSRes.Commodity { iID = id };
                profile.m_ThingData[(uint)id] = new SSRes.Thing { iID = id, chType = (sbyte)type };
            }
            profile.m_CommodityData[905] = new SSRes.Commodity { iID = 905 };   // no Thing row

            Arsenal arsenal = new GameObject("Arsenal").AddComponent<Arsenal>();
            arsenal.m_weaponIDList = new List<uint>();             // made by Init with the show room
            arsenal.m_SelectedWeaponID = 903;
            arsenal.RebuildWeaponsID();

            Assert.Equal(new uint[] { 901, 903, 904 }, arsenal.m_weaponIDList);
            // 903's index in the rebuilt list.
            Assert.Equal(1, arsenal.m_CurrentIndex);
            Assert.Same(arsenal, Arsenal.Instance);
            // The profile is shared, so these rows come back out.
            for (uint id = 901; id <= 905; id++) { profile.m_CommodityData.Remove(id); profile.m_ThingData.Remove(id); }
        }
    }
}
