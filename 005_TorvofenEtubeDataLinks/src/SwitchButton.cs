using System;

using Torvofen.EtubeCommons;

namespace Torvofen.EtubeDataLinks
{
	// TECH_CLIENT-2883
	public class SwitchButton
	{
		#region Constructor
		/// <summary>
		/// Buttons built without a condition value take 0x0F, which both lookup tables map to 255
		/// for every button type except X1/Y1.
		/// </summary>
		public SwitchButton(SwitchButtonType buttonType, SwitchConditionType condType)
			: this(buttonType, condType, 0x0F)
		{
		}

		/// <summary>
		/// Uses the same byte for the default and the diagnosis condition value.
		/// </summary>
		public SwitchButton(SwitchButtonType buttonType, SwitchConditionType condType, byte defaultConditionValue)
			: this(buttonType, condType, defaultConditionValue, defaultConditionValue)
		{
		}

		public SwitchButton(SwitchButtonType buttonType, SwitchConditionType condType, byte defaultConditionValue, byte diagnosisConditionValue)
		{
			this.ButtonType = buttonType;
			this.ConditionType = condType;
			this.DefaultConditionValue = defaultConditionValue;
			this.DiagnosisConditionValue = diagnosisConditionValue;
			
			// Runs after the properties are set because it switches on ButtonType.
			InitializeEnabled();
		}
		#endregion

		#region Property

		/// <summary>
		/// Gets / Sets Button Type.
		/// </summary>
		public SwitchButtonType ButtonType { get; private set; }

		/// <summary>
		/// Gets Condition Type.
		/// </summary>
		public SwitchConditionType ConditionType { get; private set; }

		/// <summary>
		/// Get default condition value.
		/// </summary>
		public byte DefaultConditionValue { get; private set; }
		
		/// <summary>
		/// Get diagnosis condition value.
		/// </summary>
		public byte DiagnosisConditionValue { get; private set; }

		/// <summary>
		/// Gets / Sets Condition Value.
		/// </summary>
		public byte ConditionValue { get; set; }

		public byte InputSwitchNo { get; private set; }

		public byte InputCommandNo { get; private set; }

		public String Name
		{
			get { return this.ButtonType.GetName(); }
		}

		public override string ToString()
		{
			return String.Format("<{0} ({1})>", this.Name, this.ConditionType);
		}

		public bool IsRemovable
		{
			get
			{
				switch (this.ButtonType)
				{
					case SwitchButtonType.Sprinter:
						return true;
					default:
						return false;
				}
			}
		}

		/// <summary>
		/// Null means availability depends on the connected units and has not been fixed by
		/// InitializeEnabled or by a setter.
		/// </summary>
		private bool? isEnabled = null;

		/// <summary>
		///  ユニットの接続台数に依存せず有効なボタンなら true、そうでなければ false を返す。
		///  このプロパティが false の場合、有効なボタンかどうかを IsAvailalbilityConfirmationRequired プロパティで確認されたい。
		/// </summary>
		public bool IsEnabled
		{
			get
			{
				// A null state reads as false here, so IsAvailalbilityConfirmationRequired is the
				// only way to tell "undecided" from "disabled".
				return (this.isEnabled == null) ? false : isEnabled.Value;
			}

			set
			{
				this.isEnabled = value;
			}
		}

		/// <summary>
		/// ユニットの接続台数に依存して有効/無効が切り替わるボタンなら true、そうでなければ false を返す。
		/// </summary>
		public bool IsAvailalbilityConfirmationRequired
		{
			get
			{
				// True only while isEnabled is null; setting IsEnabled to either value clears this
				// for good.
				return (this.isEnabled != null) ? false : true;
			}
		}

		//======================================

		/// <summary>
		/// ボタンの種類ごとに IsEnabled プロパティの初期値を
		/// 設定する。
		/// </summary>
		public void InitializeEnabled()
		{
			switch (this.ButtonType)
			{
				case SwitchButtonType.X:
				case SwitchButtonType.Y:
				case SwitchButtonType.Z:
				case SwitchButtonType.X1:
				case SwitchButtonType.X2:
				case SwitchButtonType.Y1:
				case SwitchButtonType.Y2:
				case SwitchButtonType.A:
				case SwitchButtonType.Sc:
					// ユニット接続のコネクタに依存するかどうかの確認不要
					this.isEnabled = true;
					break;
				case SwitchButtonType.Adjust:
					// Adjust, Power, Lamp and DisplaySwitching get a fixed input number here, so
					// they need no SetCondition call to have one.
					this.InputSwitchNo = 9;
					this.isEnabled = true;
					break;
				case SwitchButtonType.Power:
					this.InputSwitchNo = 0;
					this.isEnabled = true;
					break;
				case SwitchButtonType.Lamp:
					this.InputSwitchNo = 1;
					this.isEnabled = true;
					break;
				case SwitchButtonType.DisplaySwitching:
					this.InputSwitchNo = 8;
					this.isEnabled = true;
					break;
				default:
					// ユニット接続のコネクタに依存するので確認が必要
					this.isEnabled = null;
					break;
			}
		}

		private bool isCustomizeEnabled = true;
		public bool IsCustomizeEnabled
		{
			get
			{
				// The flag stored here only narrows IsEnabled; it can never enable a button that
				// IsEnabled reports as off, including an undecided one.
				return (IsEnabled && this.isCustomizeEnabled);
			}

			set
			{
				this.isCustomizeEnabled = value;
			}
		}

		private bool isDiagnosisEnabled = true;
		public bool IsDiagnosisEnabled
		{
			get
			{
				// Same rule as IsCustomizeEnabled: an undecided or disabled button is never
				// enabled for diagnosis.
				return (IsEnabled && this.isDiagnosisEnabled);
			}

			set
			{
				this.isDiagnosisEnabled = value;
			}
		}
		
		//======================================
		// Set Button Infomation

		public void SetCondition(byte value)
		{
			// Stores the raw value even when both lookups return 255, so ConditionValue and the
			// input numbers can disagree.
			this.ConditionValue = value;
			// Overwrites any fixed InputSwitchNo set by InitializeEnabled for Adjust, Power, Lamp
			// and DisplaySwitching.
			this.InputSwitchNo = SwitchButton.GetInputNoFromConditionValue(this.ButtonType, value);
			this.InputCommandNo = SwitchButton.GetInputCommandNoFromConditionValue(this.ButtonType, value);
		}

		/// <summary>
		/// Condition ValueからInput Noを取得する。
		/// </summary>
		/// <param name="buttonType">Switch Button Type.</param>
		/// <param name="value">Change Condition Value.</param>
		/// <returns>
		/// value equal Condition value list default is 255.
		/// </returns>
		public static byte GetInputNoFromConditionValue(SwitchButtonType buttonType, byte value)
		{
			switch (buttonType)
			{
				// X1/Y1 add 9 to the shift-setting numbers, so 0x00 gives 11 instead of 2, and
				// they have no 0x0F case, so 0x0F goes to the default branch and logs a warning.
				case SwitchButtonType.X1:
				case SwitchButtonType.Y1:
					switch (value)
					{
						case 0x00: return 2 + 9;	// Set Shift Settings to Left-Single position
						case 0x01: return 3 + 9;	// Set Shift Settings to Right-Single position
						case 0x02: return 4 + 9;	// Set Shift Settings to Left-Double position
						case 0x03: return 5 + 9;	// Set Shift Settings to Right-Double position
						case 0x08: return 2;	// Set Left-Single shift (upshifiting)
						case 0x09: return 3;	// Set Right-Single shift (upshifting)
						case 0x06: return 6;	// Set Left-Dual Lighter gear shift (upshifting)
						case 0x07: return 7;	// Set Right-Dual Lighter gear shift (upshifting)
						case 0x0A: return 4;	// Set Left-Dual Heavier gear shift (upshifting)
						case 0x0B: return 5;	// Set Right-Dual Heavier gear shift (upshifting)
						case 0x0C: return 6;	// Left-Dual Lighter gear shift (downshifting)
						case 0x0D: return 7;	// Set Right-Dual Lighter gear shift (downshifting)
						default:
							Log.WarningLog("Unexpected condition value for X1/Y1 button type");
							return 255;
					}
				// X2/Y2 add offsets per value, so 0x06 gives 12 and 0x0A gives 8, while 0x08 and
				// 0x09 keep 0 and 1.
				case SwitchButtonType.X2:
				case SwitchButtonType.Y2:
					switch (value)
					{
						case 0x00: return 2 + 0;	// Set Shift Settings to Left-Single position
						case 0x01: return 3 + 0;	// Set Shift Settings to Right-Single position
						case 0x02: return 4 + 0;	// Set Shift Settings to Left-Double position
						case 0x03: return 5 + 0;	// Set Shift Settings to Right-Double position
						case 0x08: return 0 + 0;	// Set Left-Single shift (upshifiting)
						case 0x09: return 1 + 0;	// Set Right-Single shift (upshifting)
						case 0x06: return 6 + 6;	// Set Left-Dual Lighter gear shift (upshifting)
						case 0x07: return 7 + 6;	// Set Right-Dual Lighter gear shift (upshifting)
						case 0x0A: return 4 + 4;	// Set Left-Dual Heavier gear shift (upshifting)
						case 0x0B: return 5 + 4;	// Set Right-Dual Heavier gear shift (upshifting)
						case 0x0C: return 6 + 4;	// Left-Dual Lighter gear shift (downshifting)
						case 0x0D: return 7 + 4;	// Set Right-Dual Lighter gear shift (downshifting)
						case 0x0F: return 255;		// Other
						default:
							Log.WarningLog("Unexpected condition value for X2/Y2 button type");
							return 255;
					}
				// Only this branch maps 0x04 and 0x05, to 10 and 8; for X1/X2/Y1/Y2 those values
				// fall to the default and return 255.
				default:
					switch (value)
					{
						case 0x00: return 2;	// Set Shift Settings to Left-Single position
						case 0x01: return 3;	// Set Shift Settings to Right-Single position
						case 0x02: return 4;	// Set Shift Settings to Left-Double position
						case 0x03: return 5;	// Set Shift Settings to Right-Double position
						case 0x06: return 6;	// Set Left Lighter gear shift detection
						case 0x07: return 7;	// Set Right Lighter gear shift detection
						case 0x04: return 10;	// Set Left Heavier gear shift detection
						case 0x05: return 8;	// Set Right Heavier gear shift detection
						case 0x08: return 0;	// Set Left-Single shift (upshifiting)
						case 0x09: return 1;	// Set Right-Single shift (upshifting)
						case 0x0A: return 4;	// Set Left-Dual Heavier gear shift (upshifting)
						case 0x0B: return 5;	// Set Right-Dual Heavier gear shift (upshifting)
						case 0x0C: return 6;	// Left-Dual Lighter gear shift (downshifting)
						case 0x0D: return 7;	// Set Right-Dual Lighter gear shift (downshifting)
						case 0x0F: return 255;	// Other
						default:
							Log.WarningLog("Unexpected condition value received.");
							return 255;
					}
			}
		}

		/// <summary>
		/// Inputコマンド取得
		/// </summary>
		/// <param name="buttonType">Switch Button Type.</param>
		/// <param name="value">Change Condition Value.</param>
		/// <returns>
		/// value equal Condition value list default is 255.
		/// </returns>
		public static byte GetInputCommandNoFromConditionValue(SwitchButtonType buttonType, byte value)
		{
			// Returns 0 for the shift-setting and detection values and 56 for the shift values;
			// 255 means no command.
			switch (buttonType)
			{
				case SwitchButtonType.X1:
				case SwitchButtonType.Y1:
					switch (value)
					{
						case 0x00: return 0;	// Set Shift Settings to Left-Single position
						case 0x01: return 0;	// Set Shift Settings to Right-Single position
						case 0x02: return 0;	// Set Shift Settings to Left-Double position
						case 0x03: return 0;	// Set Shift Settings to Right-Double position
						case 0x06: return 0;	// Set Left Lighter gear shift detection
						case 0x07: return 0;	// Set Right Lighter gear shift detection
						case 0x08: return 56;	// Set Left-Single shift (upshifiting)
						case 0x09: return 56;	// Set Right-Single shift (upshifting)
						case 0x0A: return 56;	// Set Left-Dual Heavier gear shift (upshifting)
						case 0x0B: return 56;	// Set Right-Dual Heavier gear shift (upshifting)
						case 0x0C: return 56;	// Left-Dual Lighter gear shift (downshifting)
						case 0x0D: return 56;	// Set Right-Dual Lighter gear shift (downshifting)
						default:
							Log.WarningLog("Unexpected condition value for X1/Y1 button type");
							return 255;
					}
				// Unlike the other branches, X2/Y2 give 0x06 and 0x07 the command 56 instead of 0.
				case SwitchButtonType.X2:
				case SwitchButtonType.Y2:
					switch (value)
					{
						case 0x00: return 0;	// Set Shift Settings to Left-Single position
						case 0x01: return 0;	// Set Shift Settings to Right-Single position
						case 0x02: return 0;	// Set Shift Settings to Left-Double position
						case 0x03: return 0;	// Set Shift Settings to Right-Double position
						case 0x06: return 56;	// Set Left-Dual Lighter gear shift (upshifting)
						case 0x07: return 56;	// Set Right-Dual Lighter gear shift (upshifting)
						case 0x08: return 56;	// Set Left-Single shift (upshifiting)
						case 0x09: return 56;	// Set Right-Single shift (upshifting)
						case 0x0A: return 56;	// Set Left-Dual Heavier gear shift (upshifting)
						case 0x0B: return 56;	// Set Right-Dual Heavier gear shift (upshifting)
						case 0x0C: return 56;	// Left-Dual Lighter gear shift (downshifting)
						case 0x0D: return 56;	// Set Right-Dual Lighter gear shift (downshifting)
						case 0x0F: return 255;	// ネゲート
						default:
							Log.WarningLog("Unexpected condition value for X2/Y2 button type");
							return 255;
					}
				default:
					switch (value)
					{
						case 0x00: return 0;	// Set Shift Settings to Left-Single position
						case 0x01: return 0;	// Set Shift Settings to Right-Single position
						case 0x02: return 0;	// Set Shift Settings to Left-Double position
						case 0x03: return 0;	// Set Shift Settings to Right-Double position
						case 0x04: return 0;	// Set Left Heavier gear shift detection
						case 0x05: return 0;	// Set Right Heavier gear shift detection
						case 0x06: return 0;	// Set Left Lighter gear shift detection
						case 0x07: return 0;	// Set Right Lighter gear shift detection
						case 0x08: return 56;	// Set Left-Single shift (upshifiting)
						case 0x09: return 56;	// Set Right-Single shift (upshifting)
						case 0x0A: return 56;	// Set Left-Dual Heavier gear shift (upshifting)
						case 0x0B: return 56;	// Set Right-Dual Heavier gear shift (upshifting)
						case 0x0C: return 56;	// Left-Dual Lighter gear shift (downshifting)
						case 0x0D: return 56;	// Set Right-Dual Lighter gear shift (downshifting)
						case 0x0F: return 255;  // ネゲート
						default:
							Log.WarningLog("Unexpected condition value received.");
							return 255;
					}
			}
		}
		#endregion
	}
}
