/*
 * Keeps one shared static retry counter for recognition, which any code can change; Initialize
 * sets it back to zero.
 */
using Commons;

namespace Torvofen.EtubeProject.WizardView.ConnectionCheck
{
    public static class WorkingData
    {
        /// <summary>
        /// 結線チェック作業データ初期化
        /// </summary>
        public static void Initialize()
        {
            // リトライカウント
            RecognitionRetryCount = 0;
        }

        /// <summary>リトライカウント</summary>
        public static int RecognitionRetryCount = 0;
    }
}
