/*
 * HTTP status codes whose integer values equal the codes, so a cast to int gives the number, such
 * as Not_Found giving 404; a code not listed here, such as 102, can still be held in the enum but
 * has no name.
 */
namespace Scot
{
    /// <summary>
    /// http://en.wikipedia.org/wiki/List_of_HTTP_status_codes
    /// </summary>
    public enum HttpStatus
    {
        /// <summary>
        /// Zero is no HTTP code; because it is the enum's default value, it marks a status that was
        /// never set.
        /// </summary>
        UnSet=0,

        Continue = 100,
        Switching_Protocols = 101,

        OK = 200,
        Created = 201,
        Accepted = 202,
        Non_Authoritative_Information = 203,
        No_Content = 204,
        Reset_Content = 205,
        Partial_Content = 206,


        Multiple_Choices = 300,
        Moved_Permanently = 301,
        Found = 302,
        See_Other = 303,
        Not_Modified = 304,
        Use_Proxy = 305,
        /// <summary>
        /// 306 is a reserved, unused code in HTTP; it is named so that each number from 300 to 306
        /// has a member.
        /// </summary>
        _Unused_ = 306,

        Bad_Request = 400,
        Unauthorized = 401,
        Payment_Required = 402,
        Forbidden = 403,
        Not_Found = 404,
        Method_Not_Allowed = 405,
        Not_Acceptable = 406,
        Proxy_Authentication_Required = 407,
        Request_Timeout = 408,
        Conflict = 409,
        Gone = 410,
        Length_Required = 411,
        Precondition_Failed = 412,
        Request_Entity_Too_Large = 413,
        Request_URI_Too_Long = 414,
        Unsupported_Media_Type = 415,
        Requested_Range_Not_Satisfiable = 416,
        Expectation_Failed = 417,

        Internal_Server_Error = 500,
        Not_Implemented = 501,
        Bad_Gateway = 502,
        Service_Unavailable = 503,
        Gateway_Timeout = 504,
        HTTP_Version_Not_Supported = 505,

    }
}
