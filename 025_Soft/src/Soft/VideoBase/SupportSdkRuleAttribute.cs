using System;

namespace Soft.VideoBase
{
    /// <summary>
    /// 指定解码器类型载入文件的过滤规则（SdkRule 的派生类型），VideoDecoder 据此选择解码器
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SupportSdkRuleAttribute : Attribute
    {
        public SupportSdkRuleAttribute(Type ruleType)
        {
            RuleType = ruleType;
        }

        public Type RuleType { get; private set; }
    }
}
