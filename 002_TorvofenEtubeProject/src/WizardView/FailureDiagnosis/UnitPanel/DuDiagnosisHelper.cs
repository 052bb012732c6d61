/*
 * Bundles one diagnosis step's display text, positioned guide images, command identifiers and a
 * failure callback.
 */
using Commons;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Torvofen.EtubeProject.WizardView.FailureDiagnosis.UnitPanel
{
    public class DuDiagnosisHelper
    {
        public string DiagnosisTitle { set; get; }

        public string DiagnosisMesseage { set; get; }

        public string Parts { get; set; }

        public IEnumerable<EtubeTuple<Point, Bitmap>> GuideInfo { set; get; }

        public byte GroupId { get; set; }

        public byte SendCommandId { get; set; }

        /// <summary>
        /// Sets bit 1 of the send id: 0x10 gives 0x12, while 0x13 already has that bit and stays
        /// 0x13.
        /// </summary>
        public byte ReceiveCommandId { get { return (byte)(SendCommandId | 2); } }

        public byte TestNumber { get; set; }

        public string CommandName { get; set; }

        public Action FailDiagnosis { get; set; }
    }
}
