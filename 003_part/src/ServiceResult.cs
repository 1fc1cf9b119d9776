namespace Brisalor.OTA
{
    /// <summary>
    /// 接口返回类
    /// </summary>
    /// <typeparam name="T">数据类型</typeparam>
    public class ServiceResult<T>
    {
        /// <summary>
        /// Starts as a failure with a null Message and default Data.
        /// </summary>
        public ServiceResult()
        {
            IsSuccessful = false;
        }

        /// <summary>
        /// 数据
        /// </summary>
        public T Data { get; private set; }

        /// <summary>
        /// 是否成功
        /// </summary>
        public bool IsSuccessful { get; private set; }

        /// <summary>
        /// 消息
        /// </summary>
        public string Message { get; private set; }

        /// <summary>
        /// 设置成功，以及对应的数据
        /// </summary>
        public void SetSuccess(T data)
        {
            // A Message from an earlier SetFailure is kept. SetFailure likewise leaves Data
            // untouched.
            IsSuccessful = true;
            Data = data;
        }

        /// <summary>
        /// 设置失败原因
        /// </summary>
        /// <param name="message">失败消息</param>
        public void SetFailure(string message)
        {
            IsSuccessful = false;
            Message = message;
        }
    }
}
