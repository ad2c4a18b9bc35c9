/*
 * Serializes the license state of CipherTransform into an encrypted byte form, either for
 * returning to callers or for writing to disk. BuildDocument and the BuildReport variants produce
 * a CipherPayload, and each export writes that payload through a StreamWriter into a MemoryStream
 * before handing it to LicenseCore.EncryptStreamToBytes. SaveToFile adds a second layer by
 * wrapping the encrypted document with Attachment, while StoreToFile writes the unwrapped bytes.
 * The two path helpers at the end convert file names relative to, or absolute from, the directory
 * of a base file.
 */
using System;
using dufOQLVV1RChLJ7BUS;
using System.Collections;
using System.Xml.Serialization;
using System.IO;

namespace pLdwZPwK1eRUE1aNPf
{
	internal sealed partial class LicenseCore
	{
		internal sealed partial class CipherTransform
		{
			/// <summary>
			/// Fills one LicenseRecord field by field and attaches it to the payload's base stream
			/// last. Handle key bytes and Archive bytes are each formatted byte by byte with a
			/// resolved format string and concatenated. The date is built from year, month and day
			/// strings. Payload is overwritten with fresh ForwardingCalls key bytes on every call
			/// before being stored as Base64. Attribute keys and values get two replacements each,
			/// and every key and value is followed by a separator. The joined text then gets one
			/// more replacement.
			/// </summary>
			public CipherPayload BuildDocument(){CipherPayload payload = new CipherPayload();LicenseRecord element = new LicenseRecord((string)ResolveString(12018));string handleText = "";for (int i=0; i < Handle.GetKeyBytes().Length; i++){ handleText+=Handle.GetKeyBytes()[i].ToString((string)ResolveString(1632)); }ApplyValues(element,ResolveString(8842),handleText,"");ApplyValues(element,ResolveString(10016),HasExpiry.ToString(),"");ApplyValues(element,ResolveString(10058),string.Concat(CreatedOn.Year.ToString((string)ResolveString(1640)),CreatedOn.Month.ToString((string)ResolveString(1648)),CreatedOn.Day.ToString(ByteTransforms.Qim2yZOru(1648))),"");element.SetValue((string)ResolveString(11070),HasTitle.ToString(),"");element.SetValue((string)ResolveString(9860),IncludeHeaders.ToString(),"");ApplyValues(element,ResolveString(9898),AllowOffline.ToString(),"");ApplyValues(element,ResolveString(9936),AllowExport.ToString(),"");ApplyValues(element,ByteTransforms.Qim2yZOru(9978),AllowOverwrite.ToString(),"");element.SetValue((string)ResolveString(11120),IsCompressed.ToString(),"");ApplyValues(element,ResolveString(11174),Edition.ToString(),"");element.SetValue(ByteTransforms.Qim2yZOru(11224),Revision.ToString(),"");ApplyValues(element,ResolveString(10856),IsDraft.ToString(),"");Payload = new ForwardingCalls().GetKeyBytes();ApplyValues(element,ResolveString(12054),Convert.ToBase64String(Payload),"");ApplyValues(element,ResolveString(10918),Pmo4qRAmct.ToString(),"");ApplyValues(element,ByteTransforms.Qim2yZOru(10990),IsSigned.ToString(),"");ApplyValues(element,ResolveString(10546),Margin.ToString(),"");ApplyValues(element,ResolveString(10594),MaxDevices.ToString(),"");MemoryStream archiveStream = new MemoryStream();StreamWriter archiveWriter = new StreamWriter(archiveStream);Archive.WriteTo(archiveWriter);byte[] archiveBytes = archiveStream.ToArray();string archiveText = "";for (int i=0; i < archiveBytes.Length; i++){ archiveText+=archiveBytes[i].ToString(ByteTransforms.Qim2yZOru(1632)); }archiveWriter.Close();archiveStream.Close();ApplyValues(element,ResolveString(12102),archiveText,"");element.SetValue((string)ResolveString(11974),Author,"");string attributesText = "";IDictionaryEnumerator entries = Attributes.GetEnumerator();while (entries.MoveNext()){string key = entries.Key.ToString().Replace(ByteTransforms.Qim2yZOru(9006),(string)ResolveString(9012)).Replace((string)ResolveString(2460),(string)ResolveString(9028));string value = entries.Value.ToString().Replace(ByteTransforms.Qim2yZOru(9006),(string)ResolveString(9012)).Replace((string)ResolveString(2460),(string)ResolveString(9028));attributesText = string.Concat(attributesText,key,(string)ResolveString(2460),value,(string)ResolveString(2460));}attributesText = attributesText.Replace((string)ResolveString(9044),(string)ResolveString(9050));ApplyValues(element,ResolveString(9056),attributesText,"");ApplyTo(GetBaseStream(payload),element);return payload;}
			/// <summary>
			/// Uses BuildReport(false,false); the other two report exports below differ only in
			/// which flag is true.
			/// </summary>
			public byte[] SaveToBytes(){CipherPayload payload = BuildReport(false,false);MemoryStream ms = new MemoryStream();StreamWriter sw = new StreamWriter(ms);payload.WriteTo(sw);return new LicenseCore().EncryptStreamToBytes(ms,true);}
			public byte[] ExportCompressed(){CipherPayload payload = BuildReport(true,false);MemoryStream ms = new MemoryStream();StreamWriter sw = new StreamWriter(ms);payload.WriteTo(sw);return new LicenseCore().EncryptStreamToBytes(ms,true);}
			public byte[] ExportPlain(){MemoryStream ms = new MemoryStream();StreamWriter sw = new StreamWriter(ms);CipherPayload payload = BuildReport(false, true);payload.WriteTo(sw);return new LicenseCore().EncryptStreamToBytes(ms,true);}
			/// <summary>
			/// Unlike the three report exports, this one uses the full field set from
			/// BuildDocument.
			/// </summary>
			public byte[] ExportBuiltDocument(){MemoryStream ms = new MemoryStream();StreamWriter sw = new StreamWriter(ms);CipherPayload payload = BuildDocument();payload.WriteTo(sw);return new LicenseCore().EncryptStreamToBytes(ms,true);}
			/// <summary>
			/// Static form of the same write-then-encrypt step, for a payload built elsewhere.
			/// </summary>
			public static byte[] ExportDocument(CipherPayload payload){ MemoryStream ms = new MemoryStream();StreamWriter sw = new StreamWriter(ms);payload.WriteTo(sw);return new LicenseCore().EncryptStreamToBytes(ms,true);}
			/// <summary>
			/// The document is encrypted once by ExportBuiltDocument and again inside WrapPayload.
			/// FileMode.Create replaces any existing file.
			/// </summary>
			public void SaveToFile(string filename){byte[] data;FileStream fs; data=ExportBuiltDocument(); data=WrapPayload(data); fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite); fs.Write(data,0,data.Length); fs.Close();}
			/// <summary>
			/// Wraps already-built bytes together with Attachment as two Base64 fields, then passes
			/// false to EncryptStreamToBytes where the other exports pass true.
			/// </summary>
			public byte[] WrapPayload(byte[] data){CipherPayload wrapper = new CipherPayload();LicenseRecord element = new LicenseRecord((string)ResolveString(12142));ApplyValues(element,ResolveString(12190),Convert.ToBase64String(data),"");ApplyValues(element,ResolveString(12220),Convert.ToBase64String(Attachment),"");ApplyTo(GetBaseStream(wrapper),element);MemoryStream ms = new MemoryStream();StreamWriter sw = new StreamWriter(ms);wrapper.WriteTo(sw);return new LicenseCore().EncryptStreamToBytes(ms,false);}
			/// <summary>
			/// Writes the SaveToBytes result directly, without the WrapPayload layer that
			/// SaveToFile adds.
			/// </summary>
			public void StoreToFile(string filename){byte[] data = SaveToBytes();FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.ReadWrite);fs.Write(data,0,data.Length);fs.Close();}
			/// <summary>
			/// IndexOf &gt;= 0 accepts the base directory anywhere in the file's directory, not
			/// only as a prefix, and the comparison ignores case. When it matches, the base
			/// directory's length is cut from the original, unstripped file. For example, fn
			/// C:\a\lic.x and file C:\a\b\c.txt yield b\c.txt once the leading backslash is
			/// trimmed. Any exception returns file unchanged.
			/// </summary>
			public string MakeRelativeToBase(string fn,string file){ try{ string cleaned = file.Replace((string)ResolveString(12258),"").Replace((string)ResolveString(12264),""); if((Path.GetDirectoryName(cleaned).ToUpper()+(string)ResolveString(12270)).IndexOf((Path.GetDirectoryName(fn)+(string)ResolveString(12270)).ToUpper()) >= 0)return file.Substring(Path.GetDirectoryName(fn).Length).TrimStart('\\');else return file;}catch{return file;}}
			/// <summary>
			/// Names starting with "&lt;" and names that are rooted after stripping are returned as
			/// given. For example, fn C:\a\lic.x with file b.txt gives C:\a\b.txt. A null file
			/// fails at Replace and is returned as null by the catch, while an empty file gives the
			/// base directory plus a backslash.
			/// </summary>
			public string CombineWithBase(string fn,string file){ try{if (file!=null && file.Length>0)if (file.Substring(0,1)=="<")return file;if(Path.IsPathRooted(file.Replace((string)ResolveString(12258),"").Replace((string)ResolveString(12264),"")))return file; else return Path.GetDirectoryName(fn)+"\\"+file;}catch{return file;}}
        } //CipherTransform
    } //LicenseCore
}
