/*
 * Empty marker types the command declarations use where a request or response has no body.
 */
using PrireLin.Net.Protocol;

//此文件由程序自动生成
namespace NetProtocol
{

    class EmptyRequest
    {
    }

    class NotExistRequest
    {
    }

    class NotExistResponse
    {
    }

}
