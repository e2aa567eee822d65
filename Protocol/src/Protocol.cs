/*
 * Serializes training-task chapter messages and a friend record to and from TDR buffers, field by
 * field in declaration order. Each class's pack writes to a TdrWriteBuf, and its unpack reads the
 * same layout back from a TdrReadBuf; both stop at the first error code that is not success and
 * return it. Nested records are packed by calling the child's own pack with the already-normalized
 * cutVer, so request and response messages contain chapter records, which in turn contain per-task
 * records. Variable-length arrays go out as a one-byte count followed by that many elements. Each
 * constructor allocates the element objects up front so unpack can fill them in place.
 */
using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    /// <summary>
    /// Client-side record for one chapter, laid out on the wire as a 4-byte chapter ID, a 1-byte
    /// count, then that many packed ClientTaskInfo entries.
    /// </summary>
    public class ClientTrainTaskInfo
    {
        public uint dwTrainTaskChapterID;//章节ID，取值参考TRAINTASKCHAPTERID
        public byte bChapterSubTaskNum;//返回的子任务数量，固定为2
        /// <summary>
        /// The array holds two entries. Only the first bChapterSubTaskNum entries are packed.
        /// Entries past that count are not overwritten by unpack, so they can keep values from an
        /// earlier use.
        /// </summary>
        public ClientTaskInfo[] astClientTaskInfo;
        /// <summary>
        /// Every slot is allocated so pack and unpack can index elements without null checks. If
        /// the array were replaced with a shorter one, a count of 2 would index out of range.
        /// </summary>
        public ClientTrainTaskInfo()
        {
            astClientTaskInfo = new ClientTaskInfo[2];
            for(int i = 0;i<2;++i)
            {
                astClientTaskInfo[i] = new ClientTaskInfo();
            }
        }

        /// <summary>
        /// BASEVERSION and CURRVERSION are equal, so 702 is the only version pack and unpack work
        /// at. A cutVer of 0 or above 702 becomes 702, and any value from 1 to 701 is rejected.
        /// </summary>
        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;
        /// <summary>
        /// Does no initialization and always reports success, since the constructor already sets up
        /// the arrays.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        /// <summary>
        /// Returns the first error met. Bytes written before an error stay in destBuf, so the
        /// caller has to discard that output rather than send it.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            // Example: cutVer 0 or 800 packs at 702, while cutVer 600 returns
            // TDR_ERR_CUTVER_TOO_SMALL before anything is written.
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32(dwTrainTaskChapterID)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bChapterSubTaskNum)))
            {
                return ret;
            }
            // The count byte is written before this bound is checked. A count of 3 therefore
            // leaves the ID and count in destBuf and returns TDR_ERR_REFER_SURPASS_COUNT. The
            // check keeps the loop inside the two-slot array.
            if (bChapterSubTaskNum > 2)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // A count of 0 writes no task entries, so the record is just the 5 bytes of ID and
            // count.
            for (int i = 0; i < bChapterSubTaskNum; ++i )
            {
                // The normalized cutVer is forwarded so the nested record is packed under the same
                // version.
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astClientTaskInfo[i].pack(ref destBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }
    
        /// <summary>
        /// Reads the fields in the order pack wrote them, overwriting this object in place under
        /// the same version rule.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dwTrainTaskChapterID)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bChapterSubTaskNum)))
            {
                return ret;
            }
            // Rejects an incoming count above the array capacity before the loop indexes the
            // array. The field has already been overwritten with the bad value by then.
            if (bChapterSubTaskNum > 2)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Unpacks into the existing element objects, so slots beyond the received count keep
            // whatever they held before.
            for (int i = 0; i < bChapterSubTaskNum; ++i)
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astClientTaskInfo[i].unpack(ref srcBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }

    
    }//ClientTrainTaskInfo

    /// <summary>
    /// Server-side view of one chapter. All four scalar fields come first, then bChapterSubTaskNum
    /// description entries, then bChapterSubTaskNum task entries, with both arrays sharing that
    /// single count.
    /// </summary>
    public class TrainTaskChapterInfoForClient
    {
        public uint dwTrainTaskChapterID;//章节ID，取值参考TRAINTASKCHAPTERID
        public byte bChapterSubTaskNum;//返回的子任务数量，固定为2
        public uint dwChapterOpenMinutes;//返回的章节解锁时间
        public byte bChapterStatus;//返回的章节完成状态，值参考CHAPTERTASKSTATUS
        /// <summary>
        /// Task descriptions and task states are held in separate two-slot arrays, and the same
        /// count governs how many of each are sent.
        /// </summary>
        public TrainTaskDescInfo[] astTrainTaskDescInfo;
        public TaskInfo[] astTaskInfo;
        /// <summary>
        /// Both arrays get two preallocated elements, matching the bound of 2 that pack and unpack
        /// enforce on the shared count.
        /// </summary>
        public TrainTaskChapterInfoForClient()
        {
            astTrainTaskDescInfo = new TrainTaskDescInfo[2];
            for(int i = 0;i<2;++i)
            {
                astTrainTaskDescInfo[i] = new TrainTaskDescInfo();
            }
            astTaskInfo = new TaskInfo[2];
            for(int i = 0;i<2;++i)
            {
                astTaskInfo[i] = new TaskInfo();
            }
        }

        /// <summary>
        /// Same single accepted version, 702, as the other chapter messages.
        /// </summary>
        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        /// <summary>
        /// Layout: 4-byte ID, 1-byte count, 4-byte open minutes, 1-byte status, then the
        /// description block and the task block. The blocks are not interleaved, so with a count of
        /// 2 both descriptions precede both tasks.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32(dwTrainTaskChapterID)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bChapterSubTaskNum)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32(dwChapterOpenMinutes)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bChapterStatus)))
            {
                return ret;
            }
            // The count is checked only after all four scalars are written, so a bad count still
            // leaves 10 bytes in destBuf.
            if (bChapterSubTaskNum > 2)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bChapterSubTaskNum; ++i )
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTrainTaskDescInfo[i].pack(ref destBuf, cutVer)))
                {
                    return ret;
                }
            }
            // The bound is checked again before the second loop because that loop indexes the
            // second array with the same count.
            if (bChapterSubTaskNum > 2)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bChapterSubTaskNum; ++i )
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTaskInfo[i].pack(ref destBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }
    
        /// <summary>
        /// Reads back exactly what pack wrote, filling this object in place.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dwTrainTaskChapterID)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bChapterSubTaskNum)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dwChapterOpenMinutes)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bChapterStatus)))
            {
                return ret;
            }
            // A count over 2 fails here, after the four scalars have already been stored into the
            // fields.
            if (bChapterSubTaskNum > 2)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bChapterSubTaskNum; ++i)
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTrainTaskDescInfo[i].unpack(ref srcBuf, cutVer)))
                {
                    return ret;
                }
            }
            if (bChapterSubTaskNum > 2)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            // Because one count drives both loops, the reader consumes that many descriptions and
            // then exactly as many tasks. The layout cannot carry differing numbers of each.
            for (int i = 0; i < bChapterSubTaskNum; ++i)
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTaskInfo[i].unpack(ref srcBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }

    
    }//TrainTaskChapterInfoForClient

    /// <summary>
    /// Request listing up to seven chapters, sent as a one-byte count followed by that many
    /// ClientTrainTaskInfo records.
    /// </summary>
    public class CSReqGetTrainTaskListPara
    {
        public byte bClientTrainTaskInfoNum;//客户端请求获取的任务章节数量
        public ClientTrainTaskInfo[] astClientTrainTaskInfo;
        /// <summary>
        /// Builds seven chapter records, each of which builds its own two task records. One request
        /// object therefore allocates fourteen ClientTaskInfo instances up front.
        /// </summary>
        public CSReqGetTrainTaskListPara()
        {
            astClientTrainTaskInfo = new ClientTrainTaskInfo[7];
            for(int i = 0;i<7;++i)
            {
                astClientTrainTaskInfo[i] = new ClientTrainTaskInfo();
            }
        }

        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bClientTrainTaskInfoNum)))
            {
                return ret;
            }
            // Counts from 0 to 7 pass. With 0, the packed request is the single count byte.
            if (bClientTrainTaskInfoNum > 7)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bClientTrainTaskInfoNum; ++i )
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astClientTrainTaskInfo[i].pack(ref destBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }
    
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bClientTrainTaskInfoNum)))
            {
                return ret;
            }
            // An incoming count of 8 or more is rejected before any chapter record is read.
            if (bClientTrainTaskInfoNum > 7)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bClientTrainTaskInfoNum; ++i)
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astClientTrainTaskInfo[i].unpack(ref srcBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }

    
    }//CSReqGetTrainTaskListPara

    /// <summary>
    /// Response carrying a result prompt, then a count byte and up to seven chapter records.
    /// </summary>
    public class CSResGetTrainTaskListPara
    {
        public PromptInfo stResultInfo;//返回结果信息
        public byte bTrainTaskChapterNum;//结果章节数量
        public TrainTaskChapterInfoForClient[] astTrainTaskChapterInfoForClient;
        public CSResGetTrainTaskListPara()
        {
            // The prompt object is allocated here because pack and unpack call into it
            // unconditionally.
            stResultInfo = new PromptInfo();
            astTrainTaskChapterInfoForClient = new TrainTaskChapterInfoForClient[7];
            for(int i = 0;i<7;++i)
            {
                astTrainTaskChapterInfoForClient[i] = new TrainTaskChapterInfoForClient();
            }
        }

        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // The prompt is packed first, so its bytes precede the chapter count on the wire, and
            // unpack reads it back from the same position.
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = stResultInfo.pack(ref destBuf, cutVer)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bTrainTaskChapterNum)))
            {
                return ret;
            }
            // The count byte is already in destBuf when a value above 7 is rejected here.
            if (bTrainTaskChapterNum > 7)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bTrainTaskChapterNum; ++i )
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTrainTaskChapterInfoForClient[i].pack(ref destBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }
    
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = stResultInfo.unpack(ref srcBuf, cutVer)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bTrainTaskChapterNum)))
            {
                return ret;
            }
            // A count above 7 stops here, with the prompt and count already stored into this
            // object.
            if (bTrainTaskChapterNum > 7)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bTrainTaskChapterNum; ++i)
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTrainTaskChapterInfoForClient[i].unpack(ref srcBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }

    
    }//CSResGetTrainTaskListPara

    /// <summary>
    /// Request naming one chapter. Its whole packed form is the 4-byte chapter ID.
    /// </summary>
    public class CSReqGetTrainTaskAwardPara
    {
        public uint dwTrainTaskChapterID;
        public CSReqGetTrainTaskAwardPara()
        {
        }

        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32(dwTrainTaskChapterID)))
            {
                return ret;
            }
            return ret;
        }
    
        /// <summary>
        /// Reads the 4-byte chapter ID back under the same version rule as pack.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dwTrainTaskChapterID)))
            {
                return ret;
            }
            return ret;
        }

    
    }//CSReqGetTrainTaskAwardPara

    /// <summary>
    /// Award response: result prompt, chapter ID, a count-prefixed block of up to five awards, then
    /// a count-prefixed block of up to seven chapter records.
    /// </summary>
    public class CSResGetTrainTaskAwardPara
    {
        public PromptInfo stResultInfo;//返回结果信息
        public uint dwTrainTaskChapterID;//返回的领取奖励的章节ID
        public byte bAwardNum;//奖励信息数量
        public AwardInfo[] astAwardInfo;
        public byte bTrainTaskChapterNum;//获取的任务章节数量
        public TrainTaskChapterInfoForClient[] astTrainTaskChapterInfoForClient;
        /// <summary>
        /// Allocates five award slots and seven chapter slots. Each chapter also allocates its own
        /// two description and two task entries.
        /// </summary>
        public CSResGetTrainTaskAwardPara()
        {
            stResultInfo = new PromptInfo();
            astAwardInfo = new AwardInfo[5];
            for(int i = 0;i<5;++i)
            {
                astAwardInfo[i] = new AwardInfo();
            }
            astTrainTaskChapterInfoForClient = new TrainTaskChapterInfoForClient[7];
            for(int i = 0;i<7;++i)
            {
                astTrainTaskChapterInfoForClient[i] = new TrainTaskChapterInfoForClient();
            }
        }

        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        /// <summary>
        /// Each count byte sits directly before its own array. For example, 2 awards and 1 chapter
        /// pack as prompt, ID, 2, two awards, 1, one chapter.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = stResultInfo.pack(ref destBuf, cutVer)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32(dwTrainTaskChapterID)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bAwardNum)))
            {
                return ret;
            }
            // An award count over 5 fails after the prompt, ID and count are written, and no
            // chapter data follows.
            if (bAwardNum > 5)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bAwardNum; ++i )
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astAwardInfo[i].pack(ref destBuf, cutVer)))
                {
                    return ret;
                }
            }
            // The chapter count is written only after every award has packed successfully.
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bTrainTaskChapterNum)))
            {
                return ret;
            }
            if (bTrainTaskChapterNum > 7)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bTrainTaskChapterNum; ++i )
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTrainTaskChapterInfoForClient[i].pack(ref destBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }
    
        /// <summary>
        /// Mirrors pack step by step. An error in the award block returns before the chapter count
        /// is read, so the chapter fields keep any earlier contents.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = stResultInfo.unpack(ref srcBuf, cutVer)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dwTrainTaskChapterID)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bAwardNum)))
            {
                return ret;
            }
            if (bAwardNum > 5)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bAwardNum; ++i)
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astAwardInfo[i].unpack(ref srcBuf, cutVer)))
                {
                    return ret;
                }
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bTrainTaskChapterNum)))
            {
                return ret;
            }
            // A chapter count of 8 or more is rejected after the awards have already been read
            // into this object.
            if (bTrainTaskChapterNum > 7)
            {
                return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
            }
            for (int i = 0; i < bTrainTaskChapterNum; ++i)
            {
                if (TdrError.ErrorType.TDR_NO_ERROR != (ret = astTrainTaskChapterInfoForClient[i].unpack(ref srcBuf, cutVer)))
                {
                    return ret;
                }
            }
            return ret;
        }

    
    }//CSResGetTrainTaskAwardPara

    /// <summary>
    /// Notification whose body is a single byte. pack and unpack move exactly that byte.
    /// </summary>
    public class CSNtyTrainTaskUpdatedPara
    {
        public byte bDummyData;//填个假数据，在协议层用Body，在业务层作为目标用户ID
        public CSNtyTrainTaskUpdatedPara()
        {
        }

        public static readonly uint BASEVERSION = 702;
        public static readonly uint CURRVERSION = 702;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        /// <summary>
        /// Once the version check passes, the packed form is one byte long.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bDummyData)))
            {
                return ret;
            }
            return ret;
        }
    
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bDummyData)))
            {
                return ret;
            }
            return ret;
        }

    
    }//CSNtyTrainTaskUpdatedPara

    /// <summary>
    /// Friend record made of three zero-terminated byte strings and two single-byte fields. Each
    /// string is sent as a 4-byte length, then its bytes and a terminating zero, and the length
    /// counts that terminator.
    /// </summary>
    public class OutgameFriendInfo
    {
        public byte[] szFriendChannelID;//字节数+1
        public byte[] szUserName;//字节数+1
        public byte[] szPictureUrl;//字节数+1
        public byte bGender;//GENDERTYPE
        public byte bNeedSendInviteRequest;//是否需要点击邀请
        /// <summary>
        /// The array sizes bound what unpack can accept: 256 bytes including the terminator for the
        /// channel ID and user name, and 2048 for the picture URL.
        /// </summary>
        public OutgameFriendInfo()
        {
            szFriendChannelID = new byte[256];
            szUserName = new byte[256];
            szPictureUrl = new byte[2048];
        }

        /// <summary>
        /// This record accepts only version 706. A nonzero cutVer below 706, such as the 702 the
        /// chapter messages use, returns TDR_ERR_CUTVER_TOO_SMALL.
        /// </summary>
        public static readonly uint BASEVERSION = 706;
        public static readonly uint CURRVERSION = 706;
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            return ret;
        }
    
        /// <summary>
        /// Each string is packed with a placeholder length that is filled in after its bytes are
        /// written, so the prefix matches what actually went into the buffer.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            // Remembers where the length prefix goes and reserves its 4 bytes. pos1 is where the
            // string bytes start, 4 past pos0.
            int pos0 = destBuf.getUsedSize();
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.reserve(4)))
            {
                return ret;
            }
            int pos1 = destBuf.getUsedSize();
            int srcStrLen = 0;
            // The length sent is what cstrlen reports, not the array size, so a short value does
            // not transmit all 256 bytes.
            srcStrLen = TdrTypeUtil.cstrlen(szFriendChannelID);
            // A length of 256 or more is rejected. At most 255 bytes plus the terminator go out,
            // which is what unpack can fit back into a 256-byte array.
            if (srcStrLen >= 256)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeCString(szFriendChannelID, srcStrLen)))
            {
                return ret;
            }
            // Writes the terminator explicitly, since only srcStrLen bytes were copied.
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(0)))
            {
                return ret;
            }
            // The length counts the content plus the terminator. For example, a 3-byte channel ID
            // gives strLen0 = 4, so the record reads 4, then the three bytes and a zero.
            int strLen0 = destBuf.getUsedSize() - pos1;
            // Writes into the reserved slot at pos0 rather than appending, which is why the
            // reservation had to happen before the string.
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32((UInt32)strLen0, pos0)))
            {
                return ret;
            }
            // Same reserve, write, terminate and back-patch sequence, now for the user name.
            int pos2 = destBuf.getUsedSize();
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.reserve(4)))
            {
                return ret;
            }
            int pos3 = destBuf.getUsedSize();
            int srcStrLen1 = 0;
            srcStrLen1 = TdrTypeUtil.cstrlen(szUserName);
            if (srcStrLen1 >= 256)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeCString(szUserName, srcStrLen1)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(0)))
            {
                return ret;
            }
            int strLen1 = destBuf.getUsedSize() - pos3;
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32((UInt32)strLen1, pos2)))
            {
                return ret;
            }
            // Same sequence for the picture URL, with its larger limit.
            int pos4 = destBuf.getUsedSize();
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.reserve(4)))
            {
                return ret;
            }
            int pos5 = destBuf.getUsedSize();
            int srcStrLen2 = 0;
            srcStrLen2 = TdrTypeUtil.cstrlen(szPictureUrl);
            // Up to 2047 bytes are accepted, so with the terminator the prefix is at most 2048,
            // the size of the receiving array.
            if (srcStrLen2 >= 2048)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeCString(szPictureUrl, srcStrLen2)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(0)))
            {
                return ret;
            }
            int strLen2 = destBuf.getUsedSize() - pos5;
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt32((UInt32)strLen2, pos4)))
            {
                return ret;
            }
            // The two flag bytes follow the third string with no prefix.
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bGender)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = destBuf.writeUInt8(bNeedSendInviteRequest)))
            {
                return ret;
            }
            return ret;
        }
    
        /// <summary>
        /// Reads each string as a length prefix plus bytes. Before moving on, it checks that the
        /// bytes form exactly one zero-terminated string of that length.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || cutVer > CURRVERSION)
            {
                cutVer = CURRVERSION;
            }
            else if (cutVer < BASEVERSION)
            {
                return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            }
            UInt32 dstStrLen = 0;
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dstStrLen)))
            {
                return ret;
            }
            // Rejects a length larger than the bytes left in srcBuf before any copy is attempted.
            if ((int)dstStrLen > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            // Rejects a length that would not fit the 256-byte destination array.
            if ((int)dstStrLen > szFriendChannelID.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            // A length of 0 is refused, since the smallest valid string is the terminator alone,
            // with length 1.
            if (1 > dstStrLen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readCString(ref szFriendChannelID, (int)dstStrLen)))
            {
                return ret;
            }
            // The last received byte must be the terminator. For example, length 3 with bytes
            // 'a','b','c' fails here.
            if (szFriendChannelID[(int)dstStrLen - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // Ensures there is no earlier zero. Length 4 with bytes 'a','b',0,0 gives cstrlen 2,
            // so 3 does not equal 4 and TDR_ERR_STR_LEN_CONFLICT is returned.
            long real_strlen = TdrTypeUtil.cstrlen(szFriendChannelID) + 1;
            if ((long)dstStrLen != real_strlen)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The user name goes through the same four checks against its own 256-byte array.
            UInt32 dstStrLen1 = 0;
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dstStrLen1)))
            {
                return ret;
            }
            if ((int)dstStrLen1 > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if ((int)dstStrLen1 > szUserName.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > dstStrLen1)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readCString(ref szUserName, (int)dstStrLen1)))
            {
                return ret;
            }
            if (szUserName[(int)dstStrLen1 - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            long real_strlen1 = TdrTypeUtil.cstrlen(szUserName) + 1;
            if ((long)dstStrLen1 != real_strlen1)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The picture URL uses the same checks, bounded by its 2048-byte array.
            UInt32 dstStrLen2 = 0;
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt32(ref dstStrLen2)))
            {
                return ret;
            }
            if ((int)dstStrLen2 > srcBuf.getLeftSize())
            {
                return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
            }
            if ((int)dstStrLen2 > szPictureUrl.GetLength(0))
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
            }
            if (1 > dstStrLen2)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readCString(ref szPictureUrl, (int)dstStrLen2)))
            {
                return ret;
            }
            if (szPictureUrl[(int)dstStrLen2 - 1] != 0)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            long real_strlen2 = TdrTypeUtil.cstrlen(szPictureUrl) + 1;
            if ((long)dstStrLen2 != real_strlen2)
            {
                return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
            }
            // The gender and invite bytes are read only after all three strings pass their checks.
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bGender)))
            {
                return ret;
            }
            if (TdrError.ErrorType.TDR_NO_ERROR != (ret = srcBuf.readUInt8(ref bNeedSendInviteRequest)))
            {
                return ret;
            }
            return ret;
        }

    
    }//OutgameFriendInfo
 
}//namespace Protocol
