/*
 * Defines two exception types that carry their diagnostic details as settable properties rather
 * than a message. One holds flags describing a firmware-version problem; the other holds the
 * recognition error and the unit it concerns.
 */
using System;

namespace Torvofen.EtubeDataLinks
{
    public class FirmwareVersionException : Exception
    {
        public bool IsFirmwareVersionDisagreement {get; set;} // 製品群で、Firmwareバージョンが食い違っている
		public bool AreAnyMicomPoweredOff {get; set;} // Select! モード=マスターの時に、スレーブのMicomに電源が入っていない場合、trueを設定する
        public bool IsNoData {get; set;} // FirmwareVersionデータを取得していない場合、trueを設定する
		public FirmwareVersionException ()
        { 
        }
    }

	public class UnitRecognitionException : Exception
	{
		public UnitRecognitionError Reason { get; set; }
		public Unit TargetUnit { get; set; }
		public UnitRecognitionException ()
		{ 
		}


	}
}
