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
            Assert.Equal(1, arsenal.m_CurrentIndex);
            Assert.Same(arsenal, Arsenal.Instance);
            for (uint id = 901; id <= 905; id++) { profile.m_CommodityData.Remove(id); profile.m_ThingData.Remove(id); }
        }

        [Fact]
        public void WeaponViewer_ShowsTheSelectedWeaponsDescription()
        {
            NetSupport.Boot();
            ssPlayerProfile profile = ssPlayerProfile.Instance;
            SSRes.Commodity weapon = new SSRes.Commodity { iID = 906 };
            System.Text.Encoding.UTF8.GetBytes("Twin cannon").CopyTo(weapon.szDesc, 0);
            profile.m_CommodityData[906] = weapon;
            uint car = ssPlayerInfo.CurVehicleID;
            bool carAdded = !profile.m_VehicleData.ContainsKey(car);
            if (carAdded) profile.m_VehicleData[car] = new SSRes.VehicleParam();
            Arsenal arsenal = new GameObject("Arsenal").AddComponent<Arsenal>();
            arsenal.m_SelectedWeaponID = 906;

            MenuViewWeapon view = new GameObject("MenuViewWeapon").AddComponent<MenuViewWeapon>();
            view.m_objShareBtn = new GameObject("ShareBtn");
            view.m_CarDesc = new GameObject("Desc");
            view.m_labDesc = view.m_CarDesc.AddComponent<UILabel>();
            view.m_Logo = new GameObject("Logo").AddComponent<UISprite>();
            try
            {
                view.RebuildWidget();
                Assert.Equal("Twin cannon", view.m_labDesc.text);
            }
            finally
            {
                profile.m_CommodityData.Remove(906);
                if (carAdded) profile.m_VehicleData.Remove(car);
                Object.Destroy(view.gameObject);
                Object.Destroy(arsenal.gameObject);
            }
        }
    }
}
