/*
 * A LogButton with the Selectable control style turned off in its constructor.
 */
namespace Torvofen.EtubeCommons
{
    using System.Windows.Forms;

    public class NotSelectableButton : LogButton
    {
        public NotSelectableButton()
        {
            this.SetStyle(ControlStyles.Selectable, false);
        }
    }
}
