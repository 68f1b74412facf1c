/*
 * Carries the invoter_id and invoter_name of a transaction request.
 */
namespace NetProtocol
{
    public class TransactionRequestInfoResp
    {
        public long invoter_id;
        public string invoter_name;
    }
}
