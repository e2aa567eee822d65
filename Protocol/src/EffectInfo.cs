/*
 * Serializes a fixed record of five unsigned 32-bit values to and from TDR buffers. Pack writes
 * them and unpack reads them in the same field order, so each mirrors the other. Both first
 * normalize the cut version against the class version constants, then stop at the first buffer
 * error and return that error code.
 */
using tsf4g_tdr_csharp;


namespace Protocol {
public class EffectInfo {
	public EffectInfo() {
	}
	/// <summary>
	/// Both constants are 304, so after clamping only 304 is accepted: any cutVer from 1 to 303
	/// fails with TDR_ERR_CUTVER_TOO_SMALL.
	/// </summary>
	public static readonly uint BASEVERSION = 304;
	public static readonly uint CURRVERSION = 304;
	public uint dwSkillEffect1;
	public uint dwSkillEffect2;
	public uint dwSkillEffect3;
	public uint dwMaxEffectTime;
	public uint dwTotalEffectTime;
	public TdrError.ErrorType construct() {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		return ret;
	}

	public	TdrError.ErrorType pack(ref TdrWriteBuf destBuf, uint cutVer) {
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		// A cut version of 0 or above 304 selects the current layout; for example, cutVer 500
		// becomes 304 and passes the check below.
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer){
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = destBuf.writeUInt32(dwSkillEffect1);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt32(dwSkillEffect2);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt32(dwSkillEffect3);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt32(dwMaxEffectTime);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = destBuf.writeUInt32(dwTotalEffectTime);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		return ret;
	}
	
	/// <summary>
	/// A failed read returns at once, leaving earlier fields overwritten and later ones unchanged.
	/// </summary>
	public TdrError.ErrorType unpack(ref TdrReadBuf srcBuf, uint cutVer)
	{
		TdrError.ErrorType ret = TdrError.ErrorType.TDR_NO_ERROR;
		if(cutVer == 0 || CURRVERSION < cutVer) {
			cutVer = CURRVERSION;
		}
	
		if(BASEVERSION > cutVer){
			return TdrError.ErrorType.TDR_ERR_CUTVER_TOO_SMALL;
		}
	
		ret = srcBuf.readUInt32(ref dwSkillEffect1);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt32(ref dwSkillEffect2);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt32(ref dwSkillEffect3);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt32(ref dwMaxEffectTime);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		ret = srcBuf.readUInt32(ref dwTotalEffectTime);
		if(TdrError.ErrorType.TDR_NO_ERROR != ret) {
			return ret; 
		}
	
		return ret;
	}
}
}
