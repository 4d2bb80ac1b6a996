// Stand-in for the maker's CommonServiceCore library, which no registry serves: the reply that every
// route returns, serialized as JSON with the success flag, the message and the data.
namespace CommonServiceCore.Models.Response
{
    public class ClientResponse
    {
        public bool success { get; private set; }
        public string message { get; private set; }
        public object data { get; private set; }

        public void clear()
        {
            success = false;
            message = null;
            data = null;
        }

        public void setErrorResponsePlain()
        {
            success = false;
            data = null;
        }

        public void setSuccessResponsePlain()
        {
            success = true;
            data = null;
        }

        public void setSuccessResponse()
        {
            success = true;
        }

        public void setMessage(string message)
        {
            this.message = message;
        }

        public void setData(object data)
        {
            this.data = data;
        }

        public bool isErrorMessage()
        {
            return !success;
        }
    }
}
