using System.Collections.Generic;

namespace ERPManager.Common.Data
{
    /// <summary>
    /// 이름/값 매개변수 모음. odParams[키, 기본값] 은 키가 없을 때 기본값을 돌려줍니다.
    /// </summary>
    public class GeneralDictionary : Dictionary<string, object>
    {
        public object this[string szKey, object oDefault]
        {
            get
            {
                object oValue;
                return TryGetValue(szKey, out oValue) ? oValue : oDefault;
            }
        }
    }
}
