/*
 * Serializes one skill's statistics to and from TDR buffers: a byte, three unsigned 16-bit counts,
 * a nested EffectInfo record, then two more 16-bit counts. Pack and unpack walk the fields in that
 * same order. They hand the nested record to EffectInfo's own pack and unpack along with the
 * already normalized cut version. Both stop at the first error from either the buffer or the
 * nested call.
 */
using tsf4g_tdr_csharp;


namespace Protocol {
public class SkillStatInfo {
	public SkillStatInfo() {
		// Allocated here so pack and unpack have a nested instance to delegate to; unpack fills
		// this object in place.
		stEffectInfo = new EffectInfo();
	}
	public static readonly uint BASEVERSION = 304;
	public static readonly uint CURRVERSION = 304;
	public byte bSkillID;
	public ushort wUseNum;
	public ushort wTotalHitCount;
	public ushort wTotalEffectCount;
	public EffectInfo stEffectInfo;
	public ushort wBeHitCount;
	public ushort wBeEffectCount;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public	TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// Follows the same version rule as EffectInfo: 0 or anything above 304 becomes 304, and 1
		// to 303 is rejected.
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer){
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeUInt8(bSkillID);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt16(wUseNum);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt16(wTotalHitCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt16(wTotalEffectCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		// Passing the clamped cutVer keeps the nested record on the same version as this one; any
		// error from it is returned unchanged.
		ret = stEffectInfo.pack(ref destBuf, cutVer);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt16(wBeHitCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt16(wBeEffectCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		return ret;
	}
	
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer){
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = srcBuf.readUInt8(ref bSkillID);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt16(ref wUseNum);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt16(ref wTotalHitCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt16(ref wTotalEffectCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		// If this fails, bSkillID and the three counts above already hold the new values while the
		// last two counts keep their old ones.
		ret = stEffectInfo.unpack(ref srcBuf, cutVer);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt16(ref wBeHitCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt16(ref wBeEffectCount);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		return ret;
	}
}
}
