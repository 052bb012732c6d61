/*
 * Estimates how long a firmware update will take and counts that estimate down once per second on
 * a separate thread. Callers reset it with Init, add time with AddData and AddOTherTime, and then
 * call Start, which converts the total to whole seconds and launches the countdown. End stops the
 * thread and IsStop pauses it. Every caller shares the one instance from Instace.
 */
using Torvofen.EtubeCommons;
using System;
using System.Linq;
using System.Threading;


namespace Torvofen.EtubeCommons
{
    public class UpdateRemainingTime
    {
        public enum MiconType
        {
            Dcas1 = 0,

            Dcas2 = 1,

            Dcas2i = 2,

            Renesas = 3,

            BootPatch = 4,

            Nrf = 5,

            DCAS = Dcas1,

            DCAS2 = Dcas2,

            DCAS2i = Dcas2i
        }

        private static UpdateRemainingTime instance;

        // 残り時間計算
        private double totalTime;
        private Int32 remaingTime;
        private Int32 counter;

        private bool isEnd;
        private bool isStop;
        
        // インスタンスの取得
        public static UpdateRemainingTime Instace
        {
            get
            {
                // The instance is created on first access and then reused, so Init must clear
                // totals left by an earlier update.
                instance = instance ?? new UpdateRemainingTime();

                return instance;
            }
        }

        // トータル時間
        public int TotalTime
        {
            get
            {
                // The value is rounded up to whole seconds, so 979.84 gives 1.
                return (int)Math.Ceiling(totalTime / 1000);
            }
        }

        // 進捗値
        public int GetProgressValue
        {
            get
            {
                // Elapsed seconds are clamped to 0..TotalTime. With TotalTime 10 and 7 left it
                // returns 3; right after Init (remaining -1, total 0) it returns 0.
                return Math.Max(0, Math.Min(TotalTime - remaingTime, TotalTime));
            }
        }

        // 残り時間
        public int RemainingTime
        {
            get
            {
                return remaingTime;
            }
        }

        // カウントを止める処理
        public bool IsStop
        {
            get
            {
                return isStop;
            }
            set
            {
                isStop = value; 
            }
        }

        // Timeの初期化
        public void Init()
        {
            totalTime = 0;
            remaingTime = -1;
        }

        // ファームウェアの残りサイズから更新時間の計算
        public void AddData(long firmwareSize, MiconType miconType)
        {
            switch (miconType)
            {
                // DCASの場合の計算式
                case MiconType.Dcas1:
                case MiconType.Dcas2:
                case MiconType.Dcas2i:
                case MiconType.BootPatch:
                    {
                        // Dcas2i and BootPatch both take the last branch.
                        var timePerPackage = miconType == MiconType.Dcas1 ? 61.24 :
                                    miconType == MiconType.Dcas2 ? 37.14 : 26.67; // ms

                        var x = timePerPackage / 64;
                        // For Dcas1 with a size of 1280, x = 61.24 / 64 = 0.956875, and 1024 ×
                        // 0.956875 adds 979.84.
                        totalTime += x * (firmwareSize - 256);
                    }
                    break;

                // ルネサスの場合の計算式
                case MiconType.Renesas:
                    // Renesas and Nrf scale the whole size with no 256 offset.
                    totalTime += 0.7161455078125 * firmwareSize;
                    break;

                // nrfの場合の計算時式
                case MiconType.Nrf:
                    totalTime += 0.5446160714285714 * firmwareSize;
                    break;

                default:
                    break;
            }
        }

        // 指定した時間を足す
        public void AddOTherTime(double time)
        {
            totalTime += time;
        }

        // Start
        public void Start()
        {
            // Start reads totalTime only here, so every Add call must come before it.
            remaingTime = (Int32)Math.Ceiling(totalTime / 1000);
            counter = 0;
            isEnd = false;
            isStop = false;
            var thread = new Thread(new ThreadStart(this.progress));
            thread.Start();
        }

        // End
        public void End()
        {
            this.isEnd = true;
        }

        // スレッドのカウント処理
        private void progress()
        {
            while (isEnd == false)
            {
                if(isStop == false)
                {
                    // While isStop is true the counter does not advance, which pauses the
                    // countdown.
                    counter++;

                    //0.2sec wait
                    Thread.Sleep(200);
                }

                // 一秒経過時
                if (counter == 5 && remaingTime > 0)
                {
                    // remaingTime stops at 0.
                    remaingTime--;
                    counter = 0;
                }
            }
        }
    }
}
