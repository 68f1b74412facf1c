/*
 * Wraps an array of OutdoorLineInfo entries, null until assigned.
 */
namespace NetProtocol {
	public class OutdoorLineInfoResp {
		public OutdoorLineInfo[] line_infos;
	}
}
