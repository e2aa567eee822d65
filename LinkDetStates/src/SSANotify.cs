/*
 * Declares a load-complete delegate that takes an offset and a length, both as unsigned integers.
 */
using UnityEngine;
using System.Net.Sockets;
using SSRes;
using Protocol;

public delegate void LoadCompleteDelegate(uint offset, uint length);
