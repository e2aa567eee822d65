/*
 * Declares an NPC vehicle type that adds nothing to ssNPCVehicle.
 */
using UnityEngine;

public class ssNpcGrind : ssNPCVehicle
{	
}
