using System.Collections.Generic;
using UnityEngine;
using Xunit;
using G = CollisionBehaviour.EColliderGroup;
using F = CollisionBehaviour.EFace;

namespace Plugin
{
    // The CollisionPlugin replacement through the game's CollisionEngine: boxes (centre, half
    // extent) in slots, queries filtered by group mask, hits nearest first. The boxes stand far from
    // the origin, away from anything other tests leave in the engine, and are freed at the end.
    public class CollisionPluginTests
    {
        static readonly Vector3 O = new Vector3(5000f, 5000f, 5000f);

        static int Box(float x, float y, float z, float half, G group)
        {
            Vector3 position = O + new Vector3(x, y, z), extent = Vector3.one * half;
            int slot = CollisionEngine.CreateObject(null, ref position, ref extent, group);
            Assert.True(slot >= 0);
            return slot;
        }

        static List<(int, float, F)> Hits(int count)
        {
            List<(int, float, F)> hits = new List<(int, float, F)>();
            for (int i = 0; i < count; i++)
            {
                CollisionEngine.FHitObject hit = CollisionEngine.QueryResult[i];
                hits.Add((hit.Index, hit.Distance, (F)hit.Face));
            }
            return hits;
        }

        static int[] Slots(int count)
        {
            return Hits(count).ConvertAll(h => h.Item1).ToArray();
        }

        static List<(int, float, F)> Sweep(Vector3 from, Vector3 to, G mask)
        {
            Vector3 f = O + from, t = O + to, extent = Vector3.one * 0.5f;
            return Hits(CollisionEngine.SweepTest(ref f, ref t, ref extent, mask));
        }

        [Fact]
        public void SweepHitsMaskedBoxesNearestFirstWithDistanceAndStruckFace()
        {
            CollisionEngine.Initialize();
            int far = Box(0, 0, 8, 1f, G.NpcVehicle);
            int near = Box(0, 0, 4, 0.5f, G.PickupItem);
            int[] others = { Box(0, 0, 2, 0.5f, G.Static), Box(5, 0, 5, 0.5f, G.NpcVehicle), Box(0, 0, 20, 0.5f, G.NpcVehicle) };

            // Along +z: the Static box is masked out, the side box missed, the one past the end not reached.
            Assert.Equal(new[] { (near, 3f, F.NEG_Z), (far, 6.5f, F.NEG_Z) },
                Sweep(Vector3.zero, new Vector3(0, 0, 10), G.NpcVehicle | G.PickupItem));
            // Along -x into the far box's +x side; starting inside it, the distance is negative.
            Assert.Equal(new[] { (far, 1.5f, F.POS_X) }, Sweep(new Vector3(3, 0, 8), new Vector3(-3, 0, 8), G.NpcVehicle));
            Assert.Equal(new[] { (far, -1f, F.NEG_Z) }, Sweep(new Vector3(0, 0, 7.5f), new Vector3(0, 0, 9), G.NpcVehicle));

            // A synced box is met where it now stands; a destroyed one no more.
            Vector3 moved = O + new Vector3(0, 0, 30), extent = Vector3.one * 0.5f;
            CollisionEngine.SyncCollisionObject(near, ref moved, ref extent);
            CollisionEngine.DestroyObject(far);
            Assert.Empty(Sweep(Vector3.zero, new Vector3(0, 0, 10), G.NpcVehicle | G.PickupItem));

            CollisionEngine.DestroyObject(near);
            foreach (int slot in others) CollisionEngine.DestroyObject(slot);
        }

        [Fact]
        public void OverlapsFindMaskedBoxesTouchingTheBoxOrSphereNearestFirst()
        {
            CollisionEngine.Initialize();
            int inside = Box(0, 0, 0, 1f, G.FunctionTile);
            int corner = Box(3, 3, 0, 1f, G.FunctionTile);      // nearest point 2.83 away, centre 4.24
            int beyond = Box(4, 4, 0, 1f, G.FunctionTile);      // nearest point 4.24 away
            int masked = Box(0, 2.5f, 0, 1f, G.Trigger);        // nearest point 1.5 away

            Vector3 centre = O;
            Assert.Equal(new[] { inside, corner }, Slots(CollisionEngine.OverlapTestSphere(ref centre, 3f, G.FunctionTile)));
            Assert.Equal(new[] { inside, masked, corner }, Slots(CollisionEngine.OverlapTestSphere(ref centre, 3f, G.FunctionTile | G.Trigger)));
            Assert.Equal(2f * Mathf.Sqrt(2f), CollisionEngine.QueryResult[2].Distance, 4);

            // Boxes overlap when their half extents reach across on every axis.
            Vector3 extent = Vector3.one * 2.5f;
            Assert.Equal(new[] { inside, corner }, Slots(CollisionEngine.OverlapTest(ref centre, ref extent, G.FunctionTile)));

            foreach (int slot in new[] { inside, corner, beyond, masked }) CollisionEngine.DestroyObject(slot);
        }
    }
}
