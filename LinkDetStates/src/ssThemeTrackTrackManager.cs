/*
 * Data holders for building a theme track. FunctionTileFormation keeps an ordered list of blocks
 * and hands them out one by one. Each block groups function tiles, NPCs, items, triggers and
 * accessories along with a track pool. SequenceBlock picks one of several sequences at random and
 * walks its (type, level) pairs. The brush classes map type ids to object pools and default
 * configuration bytes.
 */
using UnityEngine;
using System.Collections.Generic;

public class FunctionTileFormation
{
    private List< FunctionTileBlock > functionTileBlockArray = new List< FunctionTileBlock >();
    /// <summary>
    /// Index of the block last returned; -1 means before the first.
    /// </summary>
    private IntCrypto currentBlock = new IntCrypto( -1 );
    
    public void AddBlockData( FunctionTileBlock _blockData )
    {
        if( _blockData != null )
        {
            functionTileBlockArray.Add( _blockData );
        }
    }
    
    /// <summary>
    /// Steps through the blocks in order. Past the end it returns null once and rewinds, so two
    /// blocks give b0, b1, null, b0; an empty list always gives null.
    /// </summary>
    public FunctionTileBlock MoveNext()
    {
        currentBlock.Value++;
        if( currentBlock.Value >= 0 && currentBlock.Value < functionTileBlockArray.Count )
        {
            return functionTileBlockArray[ currentBlock.Value ];
        }
        else
        {
            Reset();
            return null;
        }
    }
    
    public void Reset()
    {
        currentBlock.Value = -1;
    }
    
    public int GetBlockNum()
    {
        return functionTileBlockArray.Count;
    }
    
    // Runtime data
    public class FunctionTileObj
    {
        /// <summary>
        /// Raw per-object configuration bytes, not set by the constructors below.
        /// </summary>
        public byte[] config;
    }
    
    // Function tile
    public class FunctionTile : FunctionTileObj
    {
        public IntCrypto type = new IntCrypto( -1 );
        public FloatCrypto zPos = new FloatCrypto( 0f );
        public FloatCrypto length = new FloatCrypto( 0f );
        
        public FunctionTile( int _type, float _zPos, float _length )
        {
            type.Value = _type;
            zPos.Value = _zPos;
            length.Value = _length;
        }
    }

    // Npc
    public class Npc : FunctionTileObj
    {
        public IntCrypto type = new IntCrypto( -1 );
        public ssVehicle.CryptVector pos = new ssVehicle.CryptVector();
        
        public Npc( int _type, Vector3 _pos )
        {
            type.Value = _type;
            pos.x = _pos.x;
            pos.y = _pos.y;
            pos.z = _pos.z;
        }
    }

    // Item
    public class Item : FunctionTileObj
    {
        public IntCrypto type = new IntCrypto( -1 );
        public ssVehicle.CryptVector pos = new ssVehicle.CryptVector();
        
        public Item( int _type, Vector3 _pos )
        {
            type.Value = _type;
            pos.x = _pos.x;
            pos.y = _pos.y;
            pos.z = _pos.z;
        }
    }

    // Dynamic trigger
    public class Trigger : FunctionTileObj
    {
        public ssVehicle.CryptVector pos = new ssVehicle.CryptVector();
        
        public Trigger( Vector3 _pos )
        {
            pos.x = _pos.x;
            pos.y = _pos.y;
            pos.z = _pos.z;
        }
    }

    // Accessory
    public class Accessory
    {
        /// <summary>
        /// Folder path stored as a constant.
        /// </summary>
        public const string AssetPath = "Assets/Resources/ThemeTrack/Accessory/";
        
        public ssObjectPool pool;
        public Vector3 pos;
        public Quaternion rot;
        public Vector3 scale;
    }
    
    // Block object
    public class FunctionTileBlock
    {
        public List< List< FunctionTile > > functionTileData;
        public List< Npc > npcData;
        public List< Item > itemData;
        public List< Trigger > triggerData;
        public List< Accessory > accessoryData;
        public ssTrackTilePool trackPool;
        public string trackName = string.Empty;
        
        public FunctionTileBlock()
        {
            // The five inner lists are created up front so indexes 0 to 4 can be used without
            // further checks.
            functionTileData = new List< List< FunctionTile > >( 5 );
            
            for( int i = 0; i < 5; ++i )
            {
                functionTileData.Add( new List< FunctionTile >() );
            }
                
            npcData = new List< Npc >();
            itemData = new List< Item >();
            triggerData = new List< Trigger >();
            accessoryData = new List< Accessory >();
        }
    }
}

public class SequenceBlock
{
    public ssPlayerProfile.Version ver;
    public string name = "new sequence";
    public System.Guid brushGroupGuid;
    /// <summary>
    /// Alternative sequences; each is a list of pairs whose Key is a type and whose Value is a
    /// zero-based level, walked in order.
    /// </summary>
    public List< List< KeyValuePair< int, int > > > seqData = new List< List< KeyValuePair< int, int > > >();
    
    /// <summary>
    /// The sequence picked at random on the first MoveNext; it is kept for the life of this object.
    /// </summary>
    private List< KeyValuePair< int, int > > curData;
    /// <summary>
    /// Position in curData of the last pair returned; -1 before the first.
    /// </summary>
    private int index = -1;
    
    /// <summary>
    /// Returns (-1, -1) when there are no sequences or the picked one is empty. Past the end it
    /// keeps returning the last pair without moving index: with [(2,0),(3,1)], calls give (2,0),
    /// (3,1), (3,1).
    /// </summary>
    public KeyValuePair< int, int > MoveNext()
    {
        KeyValuePair< int, int > ret = new KeyValuePair< int, int >( -1, -1 );
        
        if( seqData != null &&
            seqData.Count > 0 )
        {
            // first time, choose one seq
            if( curData == null )
            {
                int randomIndex = Random.Range( 0, seqData.Count );
                curData = seqData[ randomIndex ];
            }
            
            int entryCount = curData.Count;
            if( entryCount > 0 )
            {
                int nextIndex = index + 1;
                // Only reachable if index was set below -1.
                if( nextIndex < 0 )
                {
                    ssLogger.LogErrorFinalDistribution("[Theme Track]sequence index error" + index );
                }
                else if( nextIndex < entryCount )
                {
                    // get new data and update index
                    ret = curData[ nextIndex ];
                    index = nextIndex;
                }
                else
                {
                    // choose the max index of this sequence
                    ret = curData[ entryCount - 1 ];
                }
            }
        }
        
        return ret;
    }
    
    /// <summary>
    /// Value holds a zero-based level, so the pair (3,1) reports level 2; before any MoveNext, the
    /// fallback (-1,-2) makes this -1.
    /// </summary>
    public int GetCurrentLevel()
    {
        return GetData().Value + 1;
    }
    
    /// <summary>
    /// Returns -1 before the first MoveNext.
    /// </summary>
    public int GetCurrentType()
    {
        return GetData().Key;
    }
    
    private KeyValuePair< int, int > GetData()
    {
        if( curData != null &&
            index >= 0 && index < curData.Count )
        {
            return curData[ index ];
        }
        
        // A Value of -2 makes GetCurrentLevel return -1, matching the type's -1.
        return new KeyValuePair<int, int>( -1, -2 );
    }
}

public class InGameBrush
{
	public ssObjectPool templatePool;
    /// <summary>
    /// Default configuration bytes keyed by an int id.
    /// </summary>
    public Dictionary< int, byte[] > defaultConfig = new Dictionary< int, byte[] >();
}

public class InGameBrushGroup
{
    public System.Guid guid;

	public InGameBrush triggerBrush;
	/// <summary>
	/// Brushes for each kind of object, keyed by type id.
	/// </summary>
	public Dictionary< int, InGameBrush > functionTileBrushDict = new Dictionary< int, InGameBrush >();
	public Dictionary< int, InGameBrush > npcBrushDict = new Dictionary< int, InGameBrush >();
	public Dictionary< int, InGameBrush > itemBrushDict = new Dictionary< int, InGameBrush >();
}
