/*
 * Binary encoders and decoders for friend-related client/server messages: channel lookup, paged
 * friend lists, a push-token report and a list of friends over a score threshold. Each class holds
 * plain fields and has a pack method that appends them to a TdrWriteBuf in declaration order, plus
 * an unpack method that reads them back from a TdrReadBuf in that same order, so the two must
 * change together. Both methods first settle a cut version, then stop at the first library error
 * and return it. Strings travel as a 4-byte length prefix followed by the bytes and a zero
 * terminator. Nested records and arrays are delegated to their own pack and unpack calls.
 */
using tsf4g_tdr_csharp;

namespace Protocol
{
    // 好友聊天频道信息
    public class FriendChannelInfo
    {
        /// <summary>
        /// Zero-terminated byte buffer; pack sends the bytes before the first zero, and unpack
        /// overwrites only the first prefix-length bytes, leaving any later bytes from earlier
        /// contents in place.
        /// </summary>
        public byte[] szFriendChannelID;        //频道名字，目前最大长度256 
        public uint dwFriendUID;        //好友UID 


        //构造函数
        public FriendChannelInfo()
        {
            //初始化数组
            szFriendChannelID = new byte[256];
        }

        /// <summary>
        /// With BASEVERSION equal to CURRVERSION, the only accepted cut versions are 0, 706 and
        /// anything above 706, since the last two are clamped down to 706; 1 to 705 are rejected.
        /// </summary>
        public static readonly uint BASEVERSION = 706;

        public static readonly uint CURRVERSION = 706;

        /// <summary>
        /// Always returns TDR_NO_ERROR without touching any field, so it does not reset an instance
        /// for reuse.
        /// </summary>
        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Appends the channel string as [4-byte length][bytes][0], then the 4-byte UID. For "abc"
        /// the length slot holds 4 and the record takes 4+4+4 = 12 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            // Normalises the requested cut version: 0 means "current", and a newer request is
            // clamped down, so cutVer 0 and cutVer 800 both become 706.
            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            // Runs after the clamp, so only a positive cutVer below the base version gets here,
            // such as 705.
            if (FriendChannelInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                int countInfoOff;
                int iBegin;
                int usedLen;
                int iCount;

                //变长内存，预留4字节长度存储
                countInfoOff = destBuf.getUsedSize();
                // Reserves the length slot before the string is written, because the byte count is
                // only known afterwards; countInfoOff remembers where that slot starts so it can
                // be back-filled.
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

		        //记录当前的已用空间大小
		        iBegin = destBuf.getUsedSize();

                {
                    // Counts the bytes before the first zero; the terminator is not counted and is
                    // written separately below.
                    iCount = TdrTypeUtil.cstrlen(szFriendChannelID);
                    // 255 characters is the most allowed, so the string plus terminator still fit
                    // the 256-byte array on the receiving side's unpack.
                    if (iCount >= 256)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    // Writes only iCount bytes, so anything after the first zero in the array is
                    // never sent.
                    ret = destBuf.writeCString(szFriendChannelID, iCount);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    // Appends the terminator explicitly; unpack rejects a string whose last byte
                    // is not zero.
                    ret = destBuf.writeUInt8((byte)(0));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

                //计算成员占用空间大小
                usedLen = destBuf.getUsedSize() - iBegin;

                //写入占用空间大小
                ret = destBuf.writeUInt32((uint)usedLen, countInfoOff);
                // The length is written into the reserved slot rather than at the end, so the UID
                // that follows lands directly after the terminator.
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

            }
            {
                // If any earlier step failed, the method has already returned, and bytes written
                // before the failure stay in destBuf.
                ret = destBuf.writeUInt32(dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }


        /// <summary>
        /// Reads back the layout written by pack: the length prefix, the string bytes, then the
        /// UID. On error, fields read before the failure keep their new values.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (FriendChannelInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                uint szUsedSize = 0;

                // The prefix counts the string bytes including the terminator, so "abc" arrives as
                // 4.
                ret = srcBuf.readUInt32(ref szUsedSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				    return ret;
			    }
			    //TDR会按网络序存储成员占用空间大小
			    if ((int)szUsedSize > srcBuf.getLeftSize()) {
				    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			    }
    
                    int itemCount;

                    // The array is 256 bytes, so a prefix up to 256 is accepted, matching pack's
                    // limit of 255 characters plus the zero.
                    if ((int)szUsedSize > szFriendChannelID.GetLength(0) )
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    // A zero-length string is invalid because at least the terminator must be
                    // present.
                    if (szUsedSize < 1) 
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }
                    // Copies exactly szUsedSize bytes into the front of the existing array.
                    ret = srcBuf.readCString(ref szFriendChannelID, (int)szUsedSize);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    // The last received byte must be the terminator; for example "abcd" with a
                    // prefix of 4 fails here.
                    if (szFriendChannelID[szUsedSize-1] != (byte)0) {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    // Rejects embedded zeros: "a\0c\0" with prefix 4 passes the check above, but
                    // cstrlen gives 1 and 1+1 = 2 differs from 4, so it fails.
                    itemCount = TdrTypeUtil.cstrlen(szFriendChannelID) + 1;
                    if (szUsedSize != itemCount)
                    {
                         return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
            }
            {
                // The UID is read only after the whole string, because its position depends on the
                // prefix value.
                ret = srcBuf.readUInt32(ref dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            return ret;
        }


    } // FriendChannelInfo

    // 查询好友的聊天频道
    public class CSReqGetFriendChannelID
    {
        /// <summary>
        /// Requesting player's UID, packed first.
        /// </summary>
        public uint dwUID;        //玩家UID 
        public byte bIDType;        //ID的类型 0-UID 1-FantasyName 
        /// <summary>
        /// The friend whose channel is being looked up, packed last.
        /// </summary>
        public uint dwFriendUID;        //好友UID 


        //构造函数
        public CSReqGetFriendChannelID()
        {
        }

        public static readonly uint BASEVERSION = 706;

        public static readonly uint CURRVERSION = 706;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Fixed 9-byte layout: 4-byte UID, 1-byte ID type, 4-byte friend UID, with no length
        /// prefixes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqGetFriendChannelID.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = destBuf.writeUInt32(dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bIDType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = destBuf.writeUInt32(dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }


        /// <summary>
        /// Reads the same three fields in pack's order, with no range check on bIDType.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqGetFriendChannelID.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = srcBuf.readUInt32(ref dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt8(ref bIDType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt32(ref dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            return ret;
        }


    } // CSReqGetFriendChannelID

    // 队友聊天频道ID
    public class CSResGetFriendChannelID
    {
        /// <summary>
        /// Result record packed ahead of the channel string, so a receiver must decode it before it
        /// can reach the string.
        /// </summary>
        public PromptInfo stResultInfo;        //主要错误码信息 
        public byte[] szFriendChannelID;        //队友的聊天频道 


        //构造函数
        public CSResGetFriendChannelID()
        {
            //初始化数组
            szFriendChannelID = new byte[256];
            //初始化结构体
            stResultInfo = new PromptInfo();
        }

        public static readonly uint BASEVERSION = 706;

        public static readonly uint CURRVERSION = 706;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Packs the result record, then the channel string in the same prefixed, zero-terminated
        /// form as FriendChannelInfo.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSResGetFriendChannelID.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                // Passes on the already-normalised cutVer, so the nested record never receives 0
                // or a value above 706 from here.
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                int countInfoOff;
                int iBegin;
                int usedLen;
                int iCount;

                //变长内存，预留4字节长度存储
                countInfoOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

		        //记录当前的已用空间大小
		        iBegin = destBuf.getUsedSize();

                {
                    // Same 255-character limit as FriendChannelInfo, since this array is also 256
                    // bytes.
                    iCount = TdrTypeUtil.cstrlen(szFriendChannelID);
                    if (iCount >= 256)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    ret = destBuf.writeCString(szFriendChannelID, iCount);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    ret = destBuf.writeUInt8((byte)(0));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

                //计算成员占用空间大小
                usedLen = destBuf.getUsedSize() - iBegin;

                //写入占用空间大小
                ret = destBuf.writeUInt32((uint)usedLen, countInfoOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

            }

            return ret;
        }


        /// <summary>
        /// Decodes the result record first; if that fails, the channel string is left untouched.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSResGetFriendChannelID.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                // Its result decides where the string's length prefix begins, so any change to the
                // nested record's layout shifts everything after it.
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                uint szUsedSize = 0;

                ret = srcBuf.readUInt32(ref szUsedSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				    return ret;
			    }
			    //TDR会按网络序存储成员占用空间大小
			    if ((int)szUsedSize > srcBuf.getLeftSize()) {
				    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			    }
    
                    int itemCount;

                    // Both this check and the terminator checks below match the ones in
                    // FriendChannelInfo.unpack.
                    if ((int)szUsedSize > szFriendChannelID.GetLength(0) )
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    if (szUsedSize < 1) 
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }
                    ret = srcBuf.readCString(ref szFriendChannelID, (int)szUsedSize);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    if (szFriendChannelID[szUsedSize-1] != (byte)0) {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    itemCount = TdrTypeUtil.cstrlen(szFriendChannelID) + 1;
                    if (szUsedSize != itemCount)
                    {
                         return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
            }
            return ret;
        }


    } // CSResGetFriendChannelID

    // 分页获取大厅外的好友列表
    public class CSReqGetOutgameFriendListByPage
    {
        /// <summary>
        /// Requesting player's UID, the first 4 bytes on the wire.
        /// </summary>
        public uint dwUID;        //玩家UID 
        public byte bIDType;        //ID的类型 0-UID 1-FantasyName 
        /// <summary>
        /// Sent as-is; nothing here checks its range.
        /// </summary>
        public uint dwPageNum;        //请求第几页 
        /// <summary>
        /// Unlike the response, the request puts no upper limit on this value.
        /// </summary>
        public uint dwPageSize;        //请求每页的大小 


        //构造函数
        public CSReqGetOutgameFriendListByPage()
        {
        }

        public static readonly uint BASEVERSION = 706;

        public static readonly uint CURRVERSION = 706;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Fixed 13-byte layout: UID (4), ID type (1), page number (4), page size (4), in that
        /// order.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqGetOutgameFriendListByPage.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = destBuf.writeUInt32(dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bIDType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = destBuf.writeUInt32(dwPageNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwPageSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }


        /// <summary>
        /// Mirrors pack field by field; a short buffer stops at the first field that cannot be
        /// read.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqGetOutgameFriendListByPage.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = srcBuf.readUInt32(ref dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt8(ref bIDType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt32(ref dwPageNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt32(ref dwPageSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            return ret;
        }


    } // CSReqGetOutgameFriendListByPage

    // 分页获取大厅外的好友列表
    public class CSResGetOutgameFriendListByPage
    {
        /// <summary>
        /// Result record, the first thing on the wire for this response.
        /// </summary>
        public PromptInfo stResultInfo;        //主要错误码信息 
        public uint dwPageNum;        //请求第几页 
        /// <summary>
        /// Also serves as the number of friend entries that follow, so it must be no more than 50
        /// and no more than the entries actually filled in.
        /// </summary>
        public uint dwPageSize;        //请求每页的大小 
        /// <summary>
        /// Fixed capacity of 50 entries; only the first dwPageSize entries are packed or filled by
        /// unpack.
        /// </summary>
        public OutgameFriendInfo[] astOutgameFriendInfo;        //请求的好友列表 


        //构造函数
        public CSResGetOutgameFriendListByPage()
        {
            //初始化数组
            astOutgameFriendInfo = new OutgameFriendInfo[50];
            //初始化结构体
            stResultInfo = new PromptInfo();

            // Fills every slot in advance so pack and unpack can call into astOutgameFriendInfo[i]
            // without null checks.
            for(int i_astOutgameFriendInfo = 0; i_astOutgameFriendInfo < 50; ++i_astOutgameFriendInfo)
            {
                astOutgameFriendInfo[i_astOutgameFriendInfo] = new OutgameFriendInfo();
            }
        }

        public static readonly uint BASEVERSION = 706;

        public static readonly uint CURRVERSION = 706;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Layout: result record, page number, page size, then page-size entries, each packed by
        /// OutgameFriendInfo itself.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSResGetOutgameFriendListByPage.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                // Page number and size are written before the entries, so a receiver knows the
                // count before the entries arrive.
                ret = destBuf.writeUInt32(dwPageNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                ret = destBuf.writeUInt32(dwPageSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                // The size check runs after the size has been written, so on this error destBuf
                // already holds the header fields; for example, 51 returns
                // TDR_ERR_REFER_SURPASS_COUNT.
                if (50 < dwPageSize)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // With dwPageSize 20, entries 0 to 19 are packed and slots 20 to 49 are skipped.
                for (int i = 0; i < dwPageSize; i++)
                {
                    ret = astOutgameFriendInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

            }

            return ret;
        }


        /// <summary>
        /// Reads the header, then exactly dwPageSize entries into the preallocated slots.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSResGetOutgameFriendListByPage.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                // The nested record is decoded with the same normalised cutVer, as in pack.
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt32(ref dwPageNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt32(ref dwPageSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                // Checked before any entry is read, so a count above 50 never indexes past the
                // array.
                if (50 < dwPageSize)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                for (int i = 0; i < dwPageSize; i++)
                {
                    // Reuses the existing objects, so slots beyond dwPageSize keep whatever a
                    // previous unpack left in them.
                    ret = astOutgameFriendInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

            }
            return ret;
        }


    } // CSResGetOutgameFriendListByPage

    /// <summary>
    /// Request carrying a player UID and a token string, with base and current version both 708.
    /// </summary>
    public class CSReqReportXgPushInfo
    {
        public uint dwUID;        
        /// <summary>
        /// 128-byte zero-terminated buffer, so the token can hold at most 127 characters.
        /// </summary>
        public byte[] szXgToken;        


        //构造函数
        public CSReqReportXgPushInfo()
        {
            //初始化数组
            szXgToken = new byte[128];
        }

        /// <summary>
        /// Accepts cutVer 0 or any value of 708 and up, clamped to 708; 706 is rejected, so this
        /// message cannot be packed at the cut version used by the 706 classes.
        /// </summary>
        public static readonly uint BASEVERSION = 708;

        public static readonly uint CURRVERSION = 708;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Writes the 4-byte UID, then the token as [4-byte length][bytes][0]; a 10-character token
        /// gives a length of 11 and 4+4+11 = 19 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqReportXgPushInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = destBuf.writeUInt32(dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                int countInfoOff;
                int iBegin;
                int usedLen;
                int iCount;

                //变长内存，预留4字节长度存储
                countInfoOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

		        //记录当前的已用空间大小
		        iBegin = destBuf.getUsedSize();

                {
                    iCount = TdrTypeUtil.cstrlen(szXgToken);
                    // The limit here is 127 characters rather than 255, matching the 128-byte
                    // array.
                    if (iCount >= 128)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    ret = destBuf.writeCString(szXgToken, iCount);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    ret = destBuf.writeUInt8((byte)(0));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

                //计算成员占用空间大小
                usedLen = destBuf.getUsedSize() - iBegin;

                //写入占用空间大小
                ret = destBuf.writeUInt32((uint)usedLen, countInfoOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

            }

            return ret;
        }


        /// <summary>
        /// Reads the UID, then validates the token exactly as the other string fields do, but
        /// against a 128-byte capacity.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqReportXgPushInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = srcBuf.readUInt32(ref dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                uint szUsedSize = 0;

                ret = srcBuf.readUInt32(ref szUsedSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				    return ret;
			    }
			    //TDR会按网络序存储成员占用空间大小
			    if ((int)szUsedSize > srcBuf.getLeftSize()) {
				    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			    }
    
                    int itemCount;

                    // A prefix of 129 or more fails here even if the buffer holds that many bytes.
                    if ((int)szUsedSize > szXgToken.GetLength(0) )
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    if (szUsedSize < 1) 
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }
                    ret = srcBuf.readCString(ref szXgToken, (int)szUsedSize);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    if (szXgToken[szUsedSize-1] != (byte)0) {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    itemCount = TdrTypeUtil.cstrlen(szXgToken) + 1;
                    if (szUsedSize != itemCount)
                    {
                         return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
            }
            return ret;
        }


    } // CSReqReportXgPushInfo



    /// <summary>
    /// Response holding only a result record, with version 708 like its request.
    /// </summary>
    public class CSResReportXgPushInfo
    {
        /// <summary>
        /// Allocated in the constructor, so pack and unpack can call it directly.
        /// </summary>
        public PromptInfo stResultInfo;        


        //构造函数
        public CSResReportXgPushInfo()
        {
            //初始化结构体
            stResultInfo = new PromptInfo();
        }

        public static readonly uint BASEVERSION = 708;

        public static readonly uint CURRVERSION = 708;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Writes nothing of its own; the whole encoding is the nested record's, at the normalised
        /// cutVer.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSResReportXgPushInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = stResultInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }

            return ret;
        }


        /// <summary>
        /// Returns whatever error the nested record reports, unchanged.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSResReportXgPushInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = stResultInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            return ret;
        }


    } // CSResReportXgPushInfo


    // 上报超过特定门槛分数的好友信息
    public class ScoreExceededFriendInfo
    {
        /// <summary>
        /// Written first, as 4 bytes.
        /// </summary>
        public uint dwFriendUID;        //好友角色UID 
        /// <summary>
        /// 128-byte zero-terminated buffer; pack accepts at most 127 characters before the zero.
        /// </summary>
        public byte[] szFriendName;        //好友角色名字，现在暂定最大长度128 
        public byte bFriendLanguage;        //好友设置的语言 


        //构造函数
        public ScoreExceededFriendInfo()
        {
            //初始化数组
            szFriendName = new byte[128];
        }

        /// <summary>
        /// Base and current version are both 710, so cutVer must be 0 or at least 710; 708 and 706
        /// are rejected.
        /// </summary>
        public static readonly uint BASEVERSION = 710;

        public static readonly uint CURRVERSION = 710;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Layout: 4-byte UID, prefixed zero-terminated name, then 1 language byte. A 5-letter name
        /// takes 4+4+6+1 = 15 bytes.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (ScoreExceededFriendInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = destBuf.writeUInt32(dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                int countInfoOff;
                int iBegin;
                int usedLen;
                int iCount;

                //变长内存，预留4字节长度存储
                countInfoOff = destBuf.getUsedSize();
                ret = destBuf.reserve(4);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

		        //记录当前的已用空间大小
		        iBegin = destBuf.getUsedSize();

                {
                    iCount = TdrTypeUtil.cstrlen(szFriendName);
                    // A name of exactly 128 non-zero bytes has no terminator inside the array, and
                    // whatever cstrlen returns for it must be below 128 to pass.
                    if (iCount >= 128)
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    ret = destBuf.writeCString(szFriendName, iCount);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    ret = destBuf.writeUInt8((byte)(0));
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

                //计算成员占用空间大小
                usedLen = destBuf.getUsedSize() - iBegin;

                //写入占用空间大小
                ret = destBuf.writeUInt32((uint)usedLen, countInfoOff);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
			        return ret;
		        }

            }
            {
                // The language byte follows the name's terminator directly, after the back-filled
                // length.
                ret = destBuf.writeUInt8(bFriendLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }

            return ret;
        }


        /// <summary>
        /// Decodes the UID, the name with the same prefix and terminator checks, then the language
        /// byte.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (ScoreExceededFriendInfo.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = srcBuf.readUInt32(ref dwFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                uint szUsedSize = 0;

                ret = srcBuf.readUInt32(ref szUsedSize);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
				    return ret;
			    }
			    //TDR会按网络序存储成员占用空间大小
			    if ((int)szUsedSize > srcBuf.getLeftSize()) {
				    return TdrError.ErrorType.TDR_ERR_SHORT_BUF_FOR_READ;
			    }
    
                    int itemCount;

                    if ((int)szUsedSize > szFriendName.GetLength(0) )
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_BIG;
                    }
                    if (szUsedSize < 1) 
                    {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_TOO_SMALL;
                    }
                    ret = srcBuf.readCString(ref szFriendName, (int)szUsedSize);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                    if (szFriendName[szUsedSize-1] != (byte)0) {
                        return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }

                    itemCount = TdrTypeUtil.cstrlen(szFriendName) + 1;
                    if (szUsedSize != itemCount)
                    {
                         return TdrError.ErrorType.TDR_ERR_STR_LEN_CONFLICT;
                    }
            }
            {
                // Read only after the name checks pass; on a name error this field keeps its old
                // value.
                ret = srcBuf.readUInt8(ref bFriendLanguage);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            return ret;
        }


    } // ScoreExceededFriendInfo

    // 上报超过特定门槛分数的好友列表 
    public class CSReqReportScoreExceededFriendList
    {
        /// <summary>
        /// Reporting player's UID, written before the count.
        /// </summary>
        public uint dwUID;        //角色UID 
        /// <summary>
        /// Entry count sent as 2 bytes; values above 500 are rejected by pack and unpack.
        /// </summary>
        public ushort wFriendNum;        //好友数量 
        public ScoreExceededFriendInfo[] astScoreExceededFriendInfo;        //宏定义ReportScoreExceededFriendListMaxFriendSize 


        //构造函数
        public CSReqReportScoreExceededFriendList()
        {
            //初始化数组
            astScoreExceededFriendInfo = new ScoreExceededFriendInfo[500];
            //初始化结构体

            for(int i_astScoreExceededFriendInfo = 0; i_astScoreExceededFriendInfo < 500; ++i_astScoreExceededFriendInfo)
            {
                // Builds all 500 entries, each with its own 128-byte name buffer, when the request
                // is constructed.
                astScoreExceededFriendInfo[i_astScoreExceededFriendInfo] = new ScoreExceededFriendInfo();
            }
        }

        public static readonly uint BASEVERSION = 710;

        public static readonly uint CURRVERSION = 710;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            return ret;
        }

        /// <summary>
        /// Layout: 4-byte UID, 2-byte count, then that many ScoreExceededFriendInfo records back to
        /// back, each with its own name prefix.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqReportScoreExceededFriendList.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = destBuf.writeUInt32(dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                // Written before the range check, so a count over 500 leaves the UID and count
                // already in destBuf when the error is returned.
                ret = destBuf.writeUInt16(wFriendNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }
            }
            {
                // The fixed array holds 500 entries, so a larger count would index past its end.
                if (500 < wFriendNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                // Each entry is packed with the normalised cutVer of 710 or more, which also
                // passes the entry's own version check.
                for (int i = 0; i < wFriendNum; i++)
                {
                    ret = astScoreExceededFriendInfo[i].pack(ref destBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

            }

            return ret;
        }


        /// <summary>
        /// Reads the UID and count, rejects counts above 500, then decodes that many entries into
        /// the existing objects.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;

            if (cutVer == 0 || CURRVERSION < cutVer)
                cutVer = CURRVERSION;

            if (CSReqReportScoreExceededFriendList.BASEVERSION > cutVer) {
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		    }

            {
                ret = srcBuf.readUInt32(ref dwUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                ret = srcBuf.readUInt16(ref wFriendNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                    return ret;
                }

            }
            {
                // Checked before any entry is read, so a count of 501 fails without touching the
                // entries.
                if (500 < wFriendNum)
                {
                    return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                }
                for (int i = 0; i < wFriendNum; i++)
                {
                    // Stops at the first bad entry; entries before it are already overwritten, and
                    // later slots keep their previous values.
                    ret = astScoreExceededFriendInfo[i].unpack(ref srcBuf, cutVer);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) {
                        return ret;
                    }
                }

            }
            return ret;
        }


    } // CSReqReportScoreExceededFriendList


}
