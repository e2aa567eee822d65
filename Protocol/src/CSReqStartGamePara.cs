using System;
using tsf4g_tdr_csharp;

namespace Protocol
{
    // Request StartGame, client to server.
    public class CSReqStartGamePara
    {
        /// <summary>
        /// Fields go on the wire in declaration order, with each counted array right after its
        /// count. Nothing marks where a field starts, so pack and unpack must mirror each other
        /// exactly.
        /// </summary>
        public uint dwClientTime;
        public byte bVipLevel;
        public uint dwVehicleID;
        public uint dwRacerID;
        public ushort wSequence;
        public uint dwFriendIDofRelay;
        public byte bWeaponNum;
        public uint[] WeaponIDArray;
        public ushort wStartStationID;
        public byte bStartRateID;
        public uint dwStationCfgVersion;
        public byte bStationType;
        public byte bStarScoreMethod;
        public byte bHasRelayReqStartGameInfo;
        public RelayReqStartGameInfo stRelayReqStartGameInfo;
        public byte bIsFromGuild;
        public byte bUseItemNum;
        public uint[] UseItemID;
        public byte bGameMode;
        public uint dwMatchID;
        public uint dwPVPMatchID;
        public uint dwChallengeFriendUID;
        public uint dwDFModeEventVersion;
        public uint dwStationBaseFormationVersion;
        public uint dwStationFormationVersion;

        /// <summary>
        /// Both arrays have 100 entries, the most that bWeaponNum and bUseItemNum may claim. The
        /// relay record is created here so it can always be packed.
        /// </summary>
        public CSReqStartGamePara()
        {
            WeaponIDArray = new uint[100];
            stRelayReqStartGameInfo = new RelayReqStartGameInfo();
            UseItemID = new uint[100];
        }

        public static readonly uint BASEVERSION = 1;
        public static readonly uint CURRVERSION = 714;

        public TdrError.ErrorType construct()
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            dwClientTime = 0;
            bVipLevel = 0;
            dwVehicleID = 0;
            dwRacerID = 0;
            wSequence = 0;
            dwFriendIDofRelay = 0;
            bWeaponNum = 0;
            Array.Clear(WeaponIDArray, 0, WeaponIDArray.Length);
            wStartStationID = 0;
            bStartRateID = 0;
            dwStationCfgVersion = 0;
            bStationType = 0;
            bStarScoreMethod = 0;
            bHasRelayReqStartGameInfo = 0;
            // A failure from the nested construct is returned at once, and the fields after it are
            // left as they were.
            ret = stRelayReqStartGameInfo.construct();
            if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            bIsFromGuild = 0;
            bUseItemNum = 0;
            Array.Clear(UseItemID, 0, UseItemID.Length);
            bGameMode = 0;
            dwMatchID = 0;
            dwPVPMatchID = 0;
            dwChallengeFriendUID = 0;
            dwDFModeEventVersion = 0;
            dwStationBaseFormationVersion = 0;
            dwStationFormationVersion = 0;
            return ret;
        }

        /// <summary>
        /// Pack returns at the first failed write, which leaves destBuf holding only part of the
        /// request.
        /// </summary>
        public TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = destBuf.writeUInt32(dwClientTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bVipLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwRacerID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt16(wSequence);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwFriendIDofRelay);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bWeaponNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // bWeaponNum is checked against the 100-entry array before the loop. Only that
                // many 4-byte IDs are written, so 3 weapons take 1 + 12 bytes.
                if (100 < bWeaponNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bWeaponNum; i++)
                {
                    ret = destBuf.writeUInt32(WeaponIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt16(wStartStationID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bStartRateID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwStationCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bStationType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bStarScoreMethod);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The relay record is packed whatever this flag holds, so its bytes are always
                // present on the wire.
                ret = destBuf.writeUInt8(bHasRelayReqStartGameInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The nested record gets the normalized cutVer, so a 0 from the caller reaches it
                // as 714.
                ret = stRelayReqStartGameInfo.pack(ref destBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bIsFromGuild);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt8(bUseItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // Item IDs follow the same bound: at most 100 IDs of 4 bytes each, after the count
                // byte.
                if (100 < bUseItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUseItemNum; i++)
                {
                    ret = destBuf.writeUInt32(UseItemID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = destBuf.writeUInt8(bGameMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwPVPMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwChallengeFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwDFModeEventVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwStationBaseFormationVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = destBuf.writeUInt32(dwStationFormationVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }

        /// <summary>
        /// Unpack returns at the first failed read. Fields read so far hold the new values, and the
        /// rest keep their old ones.
        /// </summary>
        public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
        {
            TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
            if (cutVer == 0 || CURRVERSION < cutVer) cutVer = CURRVERSION;
            if (BASEVERSION > cutVer) return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
            {
                ret = srcBuf.readUInt32(ref dwClientTime);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bVipLevel);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwVehicleID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwRacerID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt16(ref wSequence);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwFriendIDofRelay);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bWeaponNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The count is checked before any ID is read, so WeaponIDArray is never indexed
                // past 99. IDs beyond the count keep their previous values.
                if (100 < bWeaponNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bWeaponNum; i++)
                {
                    ret = srcBuf.readUInt32(ref WeaponIDArray[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt16(ref wStartStationID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bStartRateID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwStationCfgVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bStationType);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bStarScoreMethod);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bHasRelayReqStartGameInfo);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // The relay record is read unconditionally to match pack, even when
                // bHasRelayReqStartGameInfo is 0.
                ret = stRelayReqStartGameInfo.unpack(ref srcBuf, cutVer);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bIsFromGuild);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt8(ref bUseItemNum);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                // UseItemID is bounded the same way, and a count of 0 reads no IDs and moves
                // straight on to bGameMode.
                if (100 < bUseItemNum) return TdrError.ErrorType.TDR_ERR_REFER_SURPASS_COUNT;
                for (int i = 0; i < (int)bUseItemNum; i++)
                {
                    ret = srcBuf.readUInt32(ref UseItemID[i]);
                    if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
                }
            }
            {
                ret = srcBuf.readUInt8(ref bGameMode);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwPVPMatchID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwChallengeFriendUID);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwDFModeEventVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwStationBaseFormationVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            {
                ret = srcBuf.readUInt32(ref dwStationFormationVersion);
                if (ret != TdrError.ErrorType.TDR_NO_ERROR) return ret;
            }
            return ret;
        }
    }
}
