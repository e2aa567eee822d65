/*
 * Builds theme-track road segments from a packed binary config and keeps coin and pickup tallies
 * for a theme-track run. InitThemeTrackConfig must run first. It loads the config bundle and
 * unpacks it entry by entry into three stores: brush groups keyed by Guid, sequences of per-level
 * type and probability tables, and tile formations grouped by type and level. It then selects the
 * first sequence and its brush group. GenerateThemeTrackElements is called per segment; it walks
 * the current formation block by block, and when that runs out it takes the next type and level
 * from the sequence and draws a formation at random.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Protocol;

public class ssThemeTrackManager
{
    #region Config Data Definition
    /// <summary>
    /// Byte widths used to step the read offset through the config streams: 1 for a byte, 2 for a
    /// 16-bit value, 4 for a 32-bit int or float.
    /// </summary>
    const int byteOffset = 1;
    const int shortOffset = 2;
    const int intOffset = 4;
    /// <summary>
    /// Formation currently being walked block by block; while null, the next
    /// GenerateThemeTrackElements call pulls a new type and level from curSeq.
    /// </summary>
    FunctionTileFormation curFunctionTileFormation;
    /// <summary>
    /// Brush group matched to curSeq by Guid in InitThemeTrackConfig; GenerateThemeTrackElements
    /// returns null while this is null.
    /// </summary>
    InGameBrushGroup curBrushGroup;
    /// <summary>
    /// Sequence that supplies the type and level of each new formation; set to the first loaded
    /// sequence.
    /// </summary>
    SequenceBlock curSeq;
    /// <summary>
    /// Component taken from the gas station prefab asset; it is loaded only while unset and is kept
    /// across re-initialisation.
    /// </summary>
    ssThemeTrackGasStationMgr gasStationMgr;
    /// <summary>
    /// Cached fallback track prefab, loaded on first use by GetDefaultTrackPool.
    /// </summary>
    GameObject defaultTrack;
    /// <summary>
    /// Copied from the start-game parameters. Its coin-to-gold ratio drives PickUpThemeTrackCoin,
    /// which counts and awards nothing while this is null.
    /// </summary>
    public ThemeTrackInfo stThemeTrackInfo;
    static Dictionary<string, int> jl;
    /// <summary>
    /// Theme track type to level to alternative formations. Each tile file appends one formation to
    /// the list for its type and level, and one of them is drawn at random when that pair comes up.
    /// </summary>
    Dictionary<int, Dictionary<int, List<FunctionTileFormation>>> functionTileFormationGroup = new Dictionary<int, Dictionary<int, List<FunctionTileFormation>>>();
    /// <summary>
    /// Brush groups keyed by the Guid read from BrushConfig.bytes; a sequence refers to its group
    /// by this key.
    /// </summary>
    Dictionary<System.Guid, InGameBrushGroup> brushGroupDict = new Dictionary<System.Guid, InGameBrushGroup>();
    /// <summary>
    /// Sequences in load order; only the first one becomes curSeq.
    /// </summary>
    List<SequenceBlock> sequenceList = new List<SequenceBlock>();
    public IntCrypto IceCreamCarGenNum = new IntCrypto(0);
    public IntCrypto IceCreamCarComboNum = new IntCrypto(0);
    public IntCrypto IceCreamCarThrowMaxNum = new IntCrypto(0);
    public IntCrypto IceCreamCarThrowTotalNum = new IntCrypto(0);
    public IntCrypto PickedIceCreamNum = new IntCrypto(0);
    public IntCrypto HotAirBalloonGenNum = new IntCrypto(0);
    public IntCrypto HABThrowBigCoinMaxNum = new IntCrypto(0);
    public IntCrypto HABTotalBigCoinNum = new IntCrypto(0);
    public IntCrypto StatueGenNum = new IntCrypto(0);
    public IntCrypto TrainGenNum = new IntCrypto(0);
    public IntCrypto PlaneGenNum = new IntCrypto(0);
    public IntCrypto CorsairGenNum = new IntCrypto(0);
    public IntCrypto CorsairBulletGenNum = new IntCrypto(0);
    public IntCrypto CorsairBulletHitNum = new IntCrypto(0);
    /// <summary>
    /// Picked-up coin counts backing SmallCoinNum and BigCoinNum; their sum feeds the gold
    /// conversion in PickUpThemeTrackCoin.
    /// </summary>
    IntCrypto _SmallCoinNum = new IntCrypto(0);
    IntCrypto _BigCoinNum = new IntCrypto(0);
    #endregion
    #region Static Interface
    public ssThemeTrackManager()
    {
    }

    /// <summary>
    /// True only for the three listed types.
    /// </summary>
    public static bool CanGenRandomNpc(ThemeTrackType _type)
    {
        return _type == ThemeTrackType.E_RandNpc || _type == ThemeTrackType.E_LandRandomNpc || _type == ThemeTrackType.E_TestLand;
    }

    #endregion
    #region Runtime Interface
    /// <summary>
    /// 当前轨道关卡难度(0-N),-1表示无效值
    /// </summary>
    public int CurTrackLevel
    {
        get
        {
            // Level as the sequence stores it, starting at 0; -1 when no sequence is loaded.
            return curSeq != null ? curSeq.GetCurrentLevel() : -1;
        }
    }

    /// <summary>
    /// 当前轨道类型
    /// </summary>
    public ThemeTrackType CurTrackType
    {
        get
        {
            // With no sequence, the result is -1 cast to ThemeTrackType.
            return (ThemeTrackType)(curSeq != null ? curSeq.GetCurrentType() : -1);
        }
    }


    /// <summary>
    /// Clears all parsed data and reloads it, so a second call starts over from the first sequence.
    /// Afterwards it stops event-driven NPC generation and copies the start-game theme track info.
    /// </summary>
    public void InitThemeTrackConfig()
    {
        // Clearing first matters because the loaders use Dictionary.Add and List.Add: reloading
        // into filled collections would throw on a repeated Guid and would append duplicate
        // formations.
        brushGroupDict.Clear();
        sequenceList.Clear();
        functionTileFormationGroup.Clear();

        //初始化GasStation的生成
        if (!gasStationMgr)
        {
            // The component is taken from the prefab asset itself, not from a spawned instance; it
            // is only asked for templates.
            GameObject prefab = Resources.Load("ThemeTrack/Common/ThemeTrackGasStationMgr", typeof(GameObject)) as GameObject;
            if (prefab)
            {
                gasStationMgr = prefab.GetComponent<ssThemeTrackGasStationMgr>();
            }
        }

        byte[] trackConfig = GetThemeTrackConfigData();
        if (trackConfig != null)
        {
            // UnPack calls LoadThemeTrackConfig once per packed entry. Every entry is parsed
            // before the brush group lookup below, so the order of files inside the bundle does
            // not affect that lookup.
            ssBigFile.UnPack(trackConfig, LoadThemeTrackConfig);
            // Clearing the formation makes the first GenerateThemeTrackElements call draw a type
            // and level from the freshly loaded sequence.
            curFunctionTileFormation = null;
            curSeq = sequenceList[0];
            // If the sequence's Guid matches no loaded brush group, curBrushGroup is left null and
            // segment generation stays off.
            if (curSeq != null &&
                !brushGroupDict.TryGetValue(curSeq.brushGroupGuid, out curBrushGroup))
            {
                ssLogger.LogErrorFinalDistribution("[Theme Track]can not find brush group!");
            }
        }
        else
        {
            ssLogger.LogErrorFinalDistribution("[Theme Track]can not find ThemeTrackConfig.bytes");
        }

        if (ssTrackManager.Instance)
        {
            // Event-driven NPC spawning is stopped here because theme-track NPCs come from each
            // block's data; the NPC manager's block count is set to 2.
            ssTrackManager.Instance.StopGenerateNPCByEvent();
            if (ssNPCVehicleManager.Instance)
            {
                ssNPCVehicleManager.Instance.totalBlockCount = 2;
            }
        }

        // Runs even when the config failed to load.
        InitStarGameData();
    }

    private void InitStarGameData()
    {
        // Copied only when the start parameters flag theme track info as present; otherwise
        // stThemeTrackInfo keeps whatever value it had.
        if (ssPlayerInfo.Instance != null && ssPlayerInfo.Instance.StartGameDataParam != null && ssPlayerInfo.Instance.StartGameDataParam.bHasThemeTrackInfo > 0)
        {
            stThemeTrackInfo = ssPlayerInfo.Instance.StartGameDataParam.stThemeTrackInfo;
        }
    }

    /// <summary>
    /// Tries the downloaded copy under Config/&lt;current language&gt; first, then the built-in
    /// TextAsset; returns null when neither exists.
    /// </summary>
    private byte[] GetThemeTrackConfigData()
    {
        //try to load ThemeTrackConfig.bytes from server, if not, go local
        byte[] configBytes = Utility.ReadFile("Config/" + Localization.instance.currentLanguage, "ThemeTrackConfig.bytes");
        if (configBytes == null)
        {
            TextAsset textResource = Resources.Load("LocalConfig/ThemeTrackConfig/", typeof(TextAsset)) as TextAsset;
            if (textResource)
            {
                configBytes = textResource.bytes;
            }
        }
        return configBytes;
    }

    /// <summary>
    /// Dispatch callback for ssBigFile.UnPack. The two fixed names go to their own parsers, and
    /// every other entry is treated as a tile formation file. An empty entry is logged but still
    /// passed on, and each parser ignores empty data. It always returns true, and the result of
    /// LoadTileData is dropped.
    /// </summary>
    private bool LoadThemeTrackConfig(string _fileName, byte[] _content, uint _bufferLength)
    {
        if (_content == null || _content.Length <= 0)
        {
            ssLogger.LogErrorFinalDistribution(string.Format("[Theme Track]size of {0} is 0", _fileName));
        }
        switch (_fileName)
        {
            case "BrushConfig.bytes":
                LoadBrushGroupConfig(_content);
                break;
            case "SequenceConfig.bytes":
                LoadSequenceConfig(_content);
                break;
            default:
                LoadTileData(_fileName, _content);
                break;
        }
        return true;
    }

    /// <summary>
    /// Layout: one count byte. Each group then has a Guid (a length byte plus the bytes) and a
    /// brush count byte. Each brush has an Int32 layer type, an Int32 index, a template name (see
    /// LoadTemplate) and a list of default parameters. One running offset is used throughout, so a
    /// wrong length anywhere shifts every later field.
    /// </summary>
    private void LoadBrushGroupConfig(byte[] _data)
    {
        if (_data != null && _data.Length > 0)
        {
            int offset = 0;
            // Single byte, so at most 255 groups; a count of 0 leaves the dictionary empty.
            int brushGroupCount = _data[offset];
            offset += byteOffset;
            if (brushGroupCount > 0)
            {
                for (int i = 0; i < brushGroupCount; i++)
                {
                    InGameBrushGroup group = new InGameBrushGroup();
                    //Guid数组的长度
                    byte guidLength = _data[offset];
                    offset += byteOffset;
                    byte[] tempGuidData = new byte[guidLength];
                    System.Array.Copy(_data, offset, tempGuidData, 0, guidLength);
                    offset += guidLength;
                    // System.Guid(byte[]) requires exactly 16 bytes and throws otherwise;
                    // Dictionary.Add throws if two groups share a Guid.
                    group.guid = new System.Guid(tempGuidData);
                    brushGroupDict.Add(group.guid, group);

                    int brushObjCount = _data[offset];
                    offset += byteOffset;
                    while (brushObjCount-- > 0)
                    {
                        InGameBrush brush = new InGameBrush();
                        int type = BitConverter.ToInt32(_data, offset);
                        offset += intOffset;
                        int index = BitConverter.ToInt32(_data, offset);
                        offset += intOffset;
                        // LoadTemplate advances offset past the name even when the asset is
                        // missing, so parsing stays aligned with a null pool.
                        ssObjectPool template = LoadTemplate<ssObjectPool>(_data, ref offset);
                        brush.templatePool = template;
                        //默认参数
                        int configNum = _data[offset];
                        offset += byteOffset;
                        while (configNum-- > 0)
                        {
                            int paramIndex = _data[offset];
                            offset += byteOffset;
                            // The length takes two bytes in the stream, but only its first byte is
                            // read, so each default parameter is 0 to 255 bytes.
                            int configLength = _data[offset];
                            offset += shortOffset;
                            byte[] tempConfigData = new byte[configLength];
                            System.Array.Copy(_data, offset, tempConfigData, 0, configLength);
                            offset += configLength;
                            // Keyed by parameter index; a repeated index within one brush throws.
                            brush.defaultConfig.Add(paramIndex, tempConfigData);
                        }

                        switch (type)
                        {
                            // Function tile brushes are stored under index - 1 to line up with
                            // LoadTileData, which also subtracts one from each tile type byte. For
                            // example, a brush with index 3 and a tile written as 3 both land on
                            // key 2.
                            case (int)BrushLayer.FUNCTIONTILE:
                                group.functionTileBrushDict.Add(index - 1, brush);
                                break;
                            case (int)BrushLayer.NPC:
                                // NPC and item brushes keep their index unchanged; a repeated
                                // index within a group throws.
                                group.npcBrushDict.Add(index, brush);
                                break;
                            case (int)BrushLayer.ITEM:
                                group.itemBrushDict.Add(index, brush);
                                break;
                            case (int)BrushLayer.TRIGGER:
                                // A group keeps only one trigger brush; a second one logs an error
                                // and replaces the first.
                                if (group.triggerBrush != null)
                                {
                                    ssLogger.LogErrorFinalDistribution("[Theme Track]there are more then one trigger brush!!");
                                }
                                group.triggerBrush = brush;
                                break;
                            default:
                                ssLogger.LogErrorFinalDistribution(string.Format("{0} is invalid layer!", type));
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Reads a length byte and then that many name bytes in the platform default encoding. It
    /// prefixes relatedPath and loads the result from Resources as a GameObject carrying T. A zero
    /// length consumes only the length byte and returns null. A missing asset, or one without T,
    /// still consumes the name bytes and returns null with a warning, so the caller's offset stays
    /// aligned either way.
    /// </summary>
    private T LoadTemplate<T>(byte[] _data, ref int offset, string relatedPath = "") where T : ssObjectPool
    {
        byte templateLength = _data[offset];
        offset += byteOffset;
        T structure = null;
        if (templateLength > 0)
        {
            string templateName = relatedPath + Encoding.Default.GetString(_data, offset, templateLength);
            offset += templateLength;
            GameObject template = Resources.Load(templateName, typeof(GameObject)) as GameObject;
            if (template)
            {
                structure = template.GetComponent<T>();
            }
            if (!structure)
            {
                ssLogger.LogWarning("[Theme Track]can not find asset " + templateName);
            }

        }
        return structure;
    }

    /// <summary>
    /// Layout: a count, then each sequence has a name (a length byte plus bytes), two UInt32
    /// version parts, a brush group Guid and a level count byte. Each level has a pair count byte
    /// followed by that many (type, probability) byte pairs, and its pairs become one entry of
    /// seqData, in file order.
    /// </summary>
    private void LoadSequenceConfig(byte[] _data)
    {
        if (_data != null && _data.Length > 0)
        {
            int offset = 0;
            //序列个数
            int seqBlockCount = _data[offset];
            // The count takes two bytes, but only the first is read, so there are at most 255
            // sequences.
            offset += shortOffset;
            while ((seqBlockCount--) > 0)
            {
                //创建序列
                SequenceBlock seq = new SequenceBlock();
                //读取名字
                byte nameLength = _data[offset];
                offset += byteOffset;
                // Names are decoded with the platform default encoding, as in LoadTemplate.
                seq.name = Encoding.Default.GetString(_data, offset, nameLength);
                offset += nameLength;
                //读取版本
                uint verMain = BitConverter.ToUInt32(_data, offset);
                offset += intOffset;
                uint verSub = BitConverter.ToUInt32(_data, offset);
                offset += intOffset;
                seq.ver = ssPlayerProfile.Version.Create(verMain, verSub);
                //读取关联的Brush配置的Guid
                byte guidLength = _data[offset];
                offset += byteOffset;
                byte[] tempBrushGuidData = new byte[guidLength];
                System.Array.Copy(_data, offset, tempBrushGuidData, 0, guidLength);
                offset += guidLength;
                // This Guid is what InitThemeTrackConfig looks up in brushGroupDict for the first
                // sequence.
                seq.brushGroupGuid = new System.Guid(tempBrushGuidData);
                //读取序列
                int levelCount = _data[offset];
                offset += byteOffset;
                while ((levelCount--) > 0)
                {
                    //创建关卡难度概率
                    int distributionCount = _data[offset];
                    offset += byteOffset;
                    List<KeyValuePair<int, int>> distribution = new List<KeyValuePair<int, int>>();
                    while ((distributionCount--) > 0)
                    {
                        // Both values are single bytes (0 to 255); the type is the key used to
                        // find formations in functionTileFormationGroup.
                        int type = (int)_data[offset];
                        offset += byteOffset;
                        int probability = (int)_data[offset];
                        offset += byteOffset;
                        distribution.Add(new KeyValuePair<int, int>(type, probability));
                    }
                    seq.seqData.Add(distribution);
                }
                sequenceList.Add(seq);
            }            
        }
    }
    #endregion

    #region GenerateThemeTrackElements

    /// <summary>
    /// 生成主题轨道元素
    /// </summary>
    /// <param name="_pos">轨道初始位置</param>
    public GameObject GenerateThemeTrackElements(Vector3 _pos)
    {
        // Builds one track segment at _pos and returns its root. It returns null when no brush
        // group or formation is loaded, when no block can be obtained, or when the segment cannot
        // be spawned.
        if (curBrushGroup != null && functionTileFormationGroup.Count > 0)
        {
            //功能地块类型和难度
            FunctionTileFormation.FunctionTileBlock tileBlock = null;
            // Steps to the formation's next block. When there is no formation, or the current one
            // is exhausted, the sequence supplies the next (type, level) pair and a fresh
            // formation is drawn. The assignment inside the condition runs only when a formation
            // exists.
            if (curFunctionTileFormation == null || (tileBlock = curFunctionTileFormation.MoveNext()) == null)
            {
                List<FunctionTileFormation> LevelList = null;
                if (curSeq != null)
                {
                    KeyValuePair<int, int> value = curSeq.MoveNext();
                    // A negative key or value means the sequence gave nothing usable. The log
                    // shows the level counted from one, so level 0 prints as 1.
                    if (value.Key >= 0 && value.Value >= 0)
                    {
                        ssLogger.Log(string.Format("[Theme Track]generate track Type {0} Level {1}", (ThemeTrackType)value.Key, (value.Value + 1).ToString()));

                        Dictionary<int, List<FunctionTileFormation>> levelDict = null;
                        // A missing type or level leaves LevelList null, so no block is produced
                        // and the method returns null.
                        if (!functionTileFormationGroup.TryGetValue(value.Key, out levelDict))
                        {
                            ssLogger.LogErrorFinalDistribution("[Theme Track]can not find sequence data for type " + (ThemeTrackType)value.Key);
                        }
                        else if (!levelDict.TryGetValue(value.Value, out LevelList))
                        {
                            ssLogger.LogErrorFinalDistribution("[Theme Track]can not find sequence data for type " + (ThemeTrackType)value.Key + ", level " + (value.Value + 1).ToString());
                        }
                    }
                    else
                    {
                        ssLogger.LogErrorFinalDistribution("[Theme Track]can not find sequence data");
                    }
                }
                if (LevelList != null)
                {
                    // The integer Random.Range excludes its upper bound, so with 3 formations the
                    // index is 0, 1 or 2.
                    int randomIndex = UnityEngine.Random.Range(0, LevelList.Count);
                    curFunctionTileFormation = LevelList[randomIndex];
                    if (curFunctionTileFormation != null)
                    {
                        // Reset rewinds a formation that may have been walked earlier, so the
                        // segment starts at its first block.
                        curFunctionTileFormation.Reset();
                        tileBlock = curFunctionTileFormation.MoveNext();
                    }
                    else
                    {
                        tileBlock = null;
                    }
                }
            }
            if (tileBlock != null)
            {
                ssTrackTilePool trackPool = tileBlock.trackPool;
                // Blocks without their own track pool fall back to the default track loaded from
                // Resources.
                if (!trackPool)
                {
                    trackPool = GetDefaultTrackPool();
                }
                if (!trackPool)
                {
                    ssLogger.LogErrorFinalDistribution("[Theme Track]can not find trackTilePool");
                    return null;
                }
                GameObject obj = ssGameWorld.Instance.Duplicate(trackPool, _pos, ssUtil.IdentityQuat);
                if (obj)
                {
                    // The spawned segment's collision state and track type are set before any
                    // content is attached.
                    CollisionBehaviour collision = obj.GetComponent<CollisionBehaviour>();
                    if (collision)
                    {
                        collision.Init();
                    }
                    ssTrackTilePool trackTilePool = obj.GetComponent<ssTrackTilePool>();
                    if (trackTilePool)
                    {
                        // Tags the segment with the type of the current sequence step.
                        trackTilePool.eThemeTrackType = CurTrackType;
                    }

                    InGameBrush brush = null;
                    //生成功能地块
                    for (int lane = 0; lane < 5; lane++)
                    {
                        // The five lanes match the five layers each block must have in
                        // LoadTileData. Lanes 0 to 4 map to local x values of -10, -5, 0, 5 and 10
                        // through (lane - 2) * 5.
                        List<FunctionTileFormation.FunctionTile> tileDatas = tileBlock.functionTileData[lane];
                        if (tileDatas != null)
                        {
                            for (int i = 0, tileCount = tileDatas.Count; i < tileCount; i++)
                            {
                                FunctionTileFormation.FunctionTile accessory = tileDatas[i];

                                // Tiles whose type has no brush in the current group are skipped
                                // without logging.
                                if (accessory != null && curBrushGroup.functionTileBrushDict.TryGetValue(accessory.type.Value, out brush) && brush != null)
                                {
                                    Vector3 pos = new Vector3((lane - 2) * 5, 0, accessory.zPos.Value);
                                    // Tiles are allocated as children of the segment, so pos is
                                    // local to it; zPos is the file's 16-bit value.
                                    ssThemeTrackTilePhysicalMaterial physicMaterial = brush.templatePool.AllocEx<ssThemeTrackTilePhysicalMaterial>(pos, Quaternion.identity, Vector3.one, obj.transform);
                                    if (physicMaterial)
                                    {
                                        physicMaterial.Init();
                                        physicMaterial.tileType = accessory.type.Value;
                                    }
                                }
                            }
                        }
                    }
                    //generate npc

                    List<FunctionTileFormation.Npc> npcDatas = tileBlock.npcData;
                    // NPCs are placed at _pos plus their stored offset; the NPC manager also
                    // receives the segment object.
                    for (int i = 0, npcCount = npcDatas.Count; i < npcCount; i++)
                    {
                        FunctionTileFormation.Npc npc = npcDatas[i];
                        if (npc != null && curBrushGroup.npcBrushDict.TryGetValue(npc.type.Value, out brush) && brush != null)
                        {
                            Vector3 pos = _pos + npc.pos.ToVec3();
                            ssNPCVehicleManager.Instance.GenerateThemeTrackNpc(brush.templatePool, pos,
                                obj, ssGameWorld.Instance.CompassBossMode, npc.config, brush);
                        }
                    }
                    //generate item
                    List<FunctionTileFormation.Item> itemDatas = tileBlock.itemData;
                    for (int i = 0, itemCount = itemDatas.Count; i < itemCount; i++)
                    {
                        FunctionTileFormation.Item item = itemDatas[i];
                        if (item != null && curBrushGroup.itemBrushDict.TryGetValue(item.type.Value, out brush) && brush != null)
                        {
                            Vector3 pos = _pos + item.pos.ToVec3();
                            // Items get _pos plus their stored offset, with the template's own
                            // local rotation and scale.
                            dfPickupItem dfItem = brush.templatePool.AllocEx<dfPickupItem>(pos, brush.templatePool.transform.localRotation, brush.templatePool.transform.localScale, ssGameWorld.Instance.CompassBossMode);
                            // The item's own config bytes are applied together with the brush's
                            // default parameters.
                            dfItem.InitByConfig(item.config, brush.defaultConfig);
                        }
                    }
                    //generate trigger
                    List<FunctionTileFormation.Trigger> triggerDatas = tileBlock.triggerData;
                    for (int i = 0, triggerCount = triggerDatas.Count; i < triggerCount; i++)
                    {
                        FunctionTileFormation.Trigger trigger = triggerDatas[i];
                        if (trigger != null)
                        {
                            // Every trigger in a block uses the group's single trigger brush; with
                            // none loaded, triggers are skipped.
                            brush = curBrushGroup.triggerBrush;
                            if (brush != null && brush.templatePool)
                            {
                                // The stored position is used as it is, without adding _pos.
                                Vector3 pos = trigger.pos.ToVec3();
                                ssTrigger.CreateTrigger(brush.templatePool, pos, obj.GetComponent<ssTrackTilePool>(), trigger.config);
                            }
                        }
                    }
                    //generate accessory
                    List<FunctionTileFormation.Accessory> accessoryDatas = tileBlock.accessoryData;
                    for (int i = 0, accessoryCount = accessoryDatas.Count; i < accessoryCount; i++)
                    {
                        FunctionTileFormation.Accessory accessory = accessoryDatas[i];
                        // Accessories were resolved to pools while parsing; entries whose asset
                        // was missing were never added.
                        if (accessory != null && accessory.pool)
                        {
                            GameObject accessoryGo = accessory.pool.Alloc();
                            if (accessoryGo)
                            {
                                Transform accessoryTransform = accessoryGo.transform;
                                // Parenting comes before the local position, rotation and scale,
                                // so those values are taken in the segment's space.
                                accessoryTransform.parent = obj.transform;
                                accessoryTransform.localPosition = accessory.pos;
                                accessoryTransform.localRotation = accessory.rot;
                                accessoryTransform.localScale = accessory.scale;
                            }
                        }
                    }
                    return obj;
                }
            }
        }
        return null;
    }
    /// <summary>
    /// Logs a warning on every call, then loads the fallback track once and caches it; returns null
    /// if the prefab or its ssTrackTilePool is missing.
    /// </summary>
    ssTrackTilePool GetDefaultTrackPool()
    {
        ssLogger.LogWarning("[Theme Track]can not get track pool through normal way!!");

        if (!defaultTrack)
        {
            defaultTrack = Resources.Load("ThemeTrack/Track/Sea", typeof(GameObject)) as GameObject;
        }

        if (defaultTrack)
        {
            return defaultTrack.GetComponent<ssTrackTilePool>();
        }

        return null;
    }
    /// <summary>
    /// Parses one tile formation file into a FunctionTileFormation and appends it to the list for
    /// its type and level. Layout: a type byte, a level byte and a block count byte. Each block
    /// then has five lanes of function tiles, NPCs, items, triggers, accessories and a track pool
    /// name. It returns false for empty data, a zero block count or a block whose lane count is not
    /// 5; nothing is appended then.
    /// </summary>
    public bool LoadTileData(string _fileName, byte[] _data)
    {
        if (_data != null && _data.Length > 0)
        {
            int offset = 0;
            //主题车类型
            int themeVehicleType = _data[offset];
            offset += byteOffset;
            //难度
            int level = _data[offset];
            offset += byteOffset;
            //tileFormationCount
            Dictionary<int, List<FunctionTileFormation>> levelDict;
            // Several files may share a type and level; each one adds another alternative to the
            // same list.
            if (!functionTileFormationGroup.TryGetValue(themeVehicleType, out levelDict))
            {
                levelDict = new Dictionary<int, List<FunctionTileFormation>>();
                functionTileFormationGroup.Add(themeVehicleType, levelDict);
            }
            List<FunctionTileFormation> tileDataList = null;
            if (!levelDict.TryGetValue(level, out tileDataList))
            {
                tileDataList = new List<FunctionTileFormation>();
                levelDict.Add(level, tileDataList);
            }

            //功能地块NumData
            int tileFormationCount = _data[offset];
            // The offset moves past the count only when there are blocks to read.
            if (tileFormationCount > 0)
            {
                FunctionTileFormation newFunctionTileFormation = new FunctionTileFormation();
                offset += byteOffset;
                //每一种FormationBlock的定义都相同
                for (int i = 0; i < tileFormationCount; i++)
                {
                    FunctionTileFormation.FunctionTileBlock tileBlock = new FunctionTileFormation.FunctionTileBlock();
                    //一行必须有5层
                    int layerCount = _data[offset];
                    offset += byteOffset;
                    //不符合要求
                    if (layerCount != 5)
                    {
                        // A block with other than five lanes ends the whole file, and blocks
                        // already parsed from it are dropped.
                        return false;
                    }
                    while (layerCount > 0)
                    {
                        int arrayLength = _data[offset];
                        offset += byteOffset;
                        for (int j = 0; j < arrayLength; j++)
                        {
                            // Stored one higher than the runtime type, to match the index - 1 keys
                            // of functionTileBrushDict.
                            int type = _data[offset] - 1;
                            offset += byteOffset;
                            short zPos = BitConverter.ToInt16(_data, offset);
                            offset += shortOffset;
                            short length = BitConverter.ToInt16(_data, offset);
                            offset += shortOffset;

                            FunctionTileFormation.FunctionTile functionTile = new FunctionTileFormation.FunctionTile(type, zPos, length);
                            // layerCount counts down from 5, so 5 - layerCount walks lanes 0
                            // through 4 in file order.
                            tileBlock.functionTileData[5 - layerCount].Add(functionTile);
                        }
                        layerCount--;
                    }

                    //NPC数量
                    int npcCount = _data[offset];
                    offset += byteOffset;
                    while (npcCount > 0)
                    {
                        //npc种类
                        int npcType = _data[offset];
                        offset += byteOffset;
                        //npc目标位置x
                        short posX = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;
                        //npc目标位置y
                        short posY = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;
                        //npc目标位置z
                        short posZ = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;

                        // Positions are whole-unit 16-bit values, converted to float offsets that
                        // GenerateThemeTrackElements adds to the segment origin.
                        FunctionTileFormation.Npc npc = new FunctionTileFormation.Npc(npcType, new Vector3((float)posX, (float)posY, (float)posZ));
                        //npc配置信息
                        int configSize = _data[offset];
                        // As with the other config sizes, two bytes are reserved but only the
                        // first is read, so a config is 0 to 255 bytes; a size of 0 leaves config
                        // null.
                        offset += shortOffset;
                        if (configSize > 0)
                        {
                            npc.config = new byte[configSize];
                            System.Array.Copy(_data, offset, npc.config, 0, configSize);
                            offset += configSize;
                        }
                        tileBlock.npcData.Add(npc);
                        npcCount--;
                    }

                    //Item数量
                    int itemCount = _data[offset];
                    offset += byteOffset;
                    while (itemCount > 0)
                    {
                        //item种类
                        int itemType = _data[offset];
                        offset += byteOffset;
                        //item目标位置x
                        short posX = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;
                        //item目标位置y
                        short posY = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;
                        //item目标位置z
                        short posZ = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;

                        FunctionTileFormation.Item item = new FunctionTileFormation.Item(itemType, new Vector3((float)posX, (float)posY, (float)posZ));
                        //item配置信息
                        int configSize = _data[offset];
                        offset += shortOffset;
                        if (configSize > 0)
                        {
                            item.config = new byte[configSize];
                            System.Array.Copy(_data, offset, item.config, 0, configSize);
                            offset += configSize;
                        }
                        tileBlock.itemData.Add(item);
                        itemCount--;
                    }

                    //Trigger数量
                    int triggerCount = _data[offset];
                    offset += byteOffset;
                    while (triggerCount > 0)
                    {
                        //trigger目标位置x
                        //trigger目标位置y
                        //trigger目标位置z
                        short posX = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;
                        short posY = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;
                        short posZ = BitConverter.ToInt16(_data, offset);
                        offset += shortOffset;

                        // Triggers carry no type byte, because each group has only one trigger
                        // brush.
                        FunctionTileFormation.Trigger trigger = new FunctionTileFormation.Trigger(new Vector3((float)posX, (float)posY, (float)posZ));
                        //trigger配置信息
                        int configSize = _data[offset];
                        offset += shortOffset;
                        if (configSize > 0)
                        {
                            trigger.config = new byte[configSize];
                            System.Array.Copy(_data, offset, trigger.config, 0, configSize);
                            offset += configSize;
                        }
                        tileBlock.triggerData.Add(trigger);

                        triggerCount--;
                    }

                    //Accessory数量
                    int accessoryCount = _data[offset];
                    offset += byteOffset;
                    if (accessoryCount > 0)
                    {
                        string relatedPath = "Assets/Resources/ThemeTrack/Accessory/";
                        // Removing the Assets/Resources/ prefix leaves the Resources-relative
                        // folder that LoadTemplate puts in front of each accessory name.
                        relatedPath = relatedPath.Replace("Assets/Resources/", string.Empty);
                        while (accessoryCount-- > 0)
                        {
                            // LoadTemplate has already consumed the name, whether or not the asset
                            // was found.
                            ssObjectPool pool = LoadTemplate<ssObjectPool>(_data, ref offset, relatedPath);
                            if (pool)
                            {
                                FunctionTileFormation.Accessory accessory = new FunctionTileFormation.Accessory();
                                accessory.pool = pool;
                                float xPos = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                float yPos = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                float zPos = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                accessory.pos = new Vector3(xPos, yPos, zPos);


                                float xRot = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                float yRot = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                float zRot = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                float wRot = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                // The four floats are used directly as quaternion components, not
                                // as Euler angles.
                                accessory.rot = new Quaternion(xRot, yRot, zRot, wRot);

                                float xScale = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                float yScale = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                float zScale = BitConverter.ToSingle(_data, offset);
                                offset += intOffset;
                                accessory.scale = new Vector3(xScale, yScale, zScale);

                                tileBlock.accessoryData.Add(accessory);
                            }
                            else
                            {
                                // Skip its ten floats: position, rotation and scale.
                                offset += intOffset * 10;
                            }
                        }
                    }
                    //缺省的trackPool的名字
                    ssTrackTilePool trackTilePool = LoadTemplate<ssTrackTilePool>(_data, ref offset);
                    // A zero-length or missing name leaves this null, which makes
                    // GenerateThemeTrackElements use the default track.
                    tileBlock.trackPool = trackTilePool;
                    newFunctionTileFormation.AddBlockData(tileBlock);
                }
                // Only a fully parsed file is added as a new alternative.
                tileDataList.Add(newFunctionTileFormation);
                return true;
            }
        }
        return false;
    }
    #endregion

    #region Gas Station
    /// <summary>
    /// 获取加油站的模板
    /// </summary>
    /// <returns></returns>
    public ssObjectPool GetGasStationPool()
    {
        // Uses the gas station template for the current sequence type; returns null when the
        // sequence, the manager, the template or its ssObjectPool is missing.
        if (curSeq != null && gasStationMgr)
        {
            GameObject template = gasStationMgr.GetGasStationTemplate(curSeq.GetCurrentType());
            if (template)
            {
                return template.GetComponent<ssObjectPool>();
            }
        }
        return null;
    }
    #endregion
    /// <summary>
    /// Coins picked up this run, read out of their IntCrypto wrappers.
    /// </summary>
    public int SmallCoinNum
    {
        get { return _SmallCoinNum.Value;}
    }
    public int BigCoinNum
    {
        get { return _BigCoinNum.Value;}
    }
    /// <summary>
    /// Counts spawned coins for the checkpoint statistics; does nothing without current checkpoint
    /// data.
    /// </summary>
    public void AddThemeTrackCoinGenNum(ThemeTrackCoinType eCoinType)
    {
        if (GameDataStaticMgr.Instance != null && GameDataStaticMgr.Instance.CurCheckPointData != null)
        {
            switch (eCoinType)
            {
                case ThemeTrackCoinType.Small:
                    GameDataStaticMgr.Instance.CurCheckPointData.wTTSmallCoinGenNum++;
                    break;
                case ThemeTrackCoinType.Big:
                    GameDataStaticMgr.Instance.CurCheckPointData.wTTBigCoinGenNum++;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Counts a picked-up coin and awards score, then pays one gold coin for each whole multiple of
    /// bOneGoldToHowCoin crossed by the combined count. With a ratio of 10 and 19 coins held, the
    /// count before is 1. After the pickup the total is 20 and the count after is 2, so one gold
    /// coin is added.
    /// </summary>
    public void PickUpThemeTrackCoin(ThemeTrackCoinType eCoinType)
    {
        //每收集1G币，SC必然会加一次钱
        int beforAddScoreCoinNum = stThemeTrackInfo != null ? (SmallCoinNum + BigCoinNum) / stThemeTrackInfo.bOneGoldToHowCoin : 0;
        // Nothing is counted or awarded unless theme track info, the player vehicle and checkpoint
        // data all exist.
        if (stThemeTrackInfo != null && ssPlayerVehicle.Instance != null && GameDataStaticMgr.Instance != null && GameDataStaticMgr.Instance.CurCheckPointData != null)
        {
            switch (eCoinType)
            {
                case ThemeTrackCoinType.Small:
                    _SmallCoinNum.Value += 1;
                    GameDataStaticMgr.Instance.CurCheckPointData.wTTSmallCoinPickNum++;
                    break;
                case ThemeTrackCoinType.Big:
                    _BigCoinNum.Value += 1;
                    GameDataStaticMgr.Instance.CurCheckPointData.wTTBigCoinPickNum++;
                    break;
                default:
                    break;
            }
            //产生ScoreAdd协议
            ssScoreMgr.Instance.AddScore(ScoreType.TT_COIN, ssPlayerVehicle.Instance.Velocity.z, ssPlayerVehicle.Instance.Position, combotimes: 1, ThemeCoinType: eCoinType);
            //每收集1G币，SC必然会加一次钱
            int afterAddScoreCoinNum = (SmallCoinNum + BigCoinNum) / stThemeTrackInfo.bOneGoldToHowCoin;
            // Each call adds exactly one coin, so this loop runs at most once.
            for (int i = beforAddScoreCoinNum; i < afterAddScoreCoinNum; i++)
            {
                ssGameWorld.Instance.ScoreMgr.AddCoins(1, ssPlayerVehicle.Instance.Position);
            }
        }
    }
    /// <summary>
    /// Counts spawned coin groups; ssThemeTrackScoreCoinGroup.Init calls it once per group.
    /// </summary>
    public void AddThemeTrackCoinGroupGenNum()
    {
        if (GameDataStaticMgr.Instance != null && GameDataStaticMgr.Instance.CurCheckPointData != null)
        {
            GameDataStaticMgr.Instance.CurCheckPointData.wTTBonusGroupGenNum++;
        }
    }
    /// <summary>
    /// Records a picked-up coin group. It keeps the smallest nonzero coin count seen, with 0
    /// meaning nothing recorded yet, and counts the pickup. With a stored 0 and then groups of 6, 4
    /// and 8, the stored minimum goes 6, 4, 4. The bonus score is awarded even when checkpoint data
    /// is missing.
    /// </summary>
    public void PickUpThemeTrackCoinGroup(byte bCurGroupCoinNum)
    {
        if (GameDataStaticMgr.Instance != null && GameDataStaticMgr.Instance.CurCheckPointData != null)
        {
            if (bCurGroupCoinNum > 0)
            {
                if (GameDataStaticMgr.Instance.CurCheckPointData.bTTCoinMinNumPickBonusGroup == 0 ||
                    GameDataStaticMgr.Instance.CurCheckPointData.bTTCoinMinNumPickBonusGroup > bCurGroupCoinNum)
                {
                    GameDataStaticMgr.Instance.CurCheckPointData.bTTCoinMinNumPickBonusGroup = bCurGroupCoinNum;
                }
            }
            GameDataStaticMgr.Instance.CurCheckPointData.wTTBonusGroupPickNum++;
        }

        //产生ScoreAdd协议通知客户端获得了奖励
        if (ssScoreMgr.Instance != null && ssPlayerVehicle.Instance != null)
        {
            ssScoreMgr.Instance.AddScore(ScoreType.TT_BONUS_AWARD, ssPlayerVehicle.Instance.Velocity.z, ssPlayerVehicle.Instance.Position);
        }
    }
}
