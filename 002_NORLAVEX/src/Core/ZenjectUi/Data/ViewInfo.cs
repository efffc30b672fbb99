using System;

namespace NORLAVEX.Core.ZenjectUi.Data
{
    /// <summary>
    /// Класс для структурирования и хранения данных необходимых для
    /// предоставления запрошеной модели к ее View
    /// </summary>
    public class ViewInfo
    {
        /// <summary>
        /// Holds a queued window's type and options until the layer opens it.
        /// </summary>
        public ViewInfo(Type viewServiceType, object options = null)
        {
            Options = options;
            ViewServiceType = viewServiceType;
        }

        public Type ViewServiceType { get; private set; }

        public object Options { get; private set; }
    }
}
