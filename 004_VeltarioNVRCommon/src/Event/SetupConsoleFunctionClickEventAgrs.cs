using System;
using Veltario.NVR.CoreType.Entity;

namespace Veltario.NVR.Common.Event {
    /// <summary>
    /// 设置控制台功能点击事件参数
    /// </summary>
    public class SetupConsoleFunctionClickEventAgrs : EventArgs {
        private FunctionInfor _function;
        /// <summary>
        /// Initializes a new instance of the <see cref="SetupConsoleFunctionClickEventAgrs"/> class.
        /// </summary>
        /// <param name="function">The function.</param>
        public SetupConsoleFunctionClickEventAgrs(FunctionInfor function) {
            _function = function;
        }

        /// <summary>
        /// 功能信息
        /// </summary>
        /// <value>The function.</value>
        public FunctionInfor Function {
            get { return _function; }
        }
    }
}
