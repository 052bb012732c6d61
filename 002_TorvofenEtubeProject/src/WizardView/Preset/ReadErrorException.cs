using System;

namespace Torvofen.EtubeProject.WizardView.Preset
{
    /// <summary>
    /// ユニットから設定値を読み込めなかったことを表す例外
    /// </summary>
    public class ReadErrorException : Exception
    {
        public ReadErrorException(string message)
            : base(message)
        {
        }
    }
}
