namespace Torvofen.EtubeProject.WizardView
{
    /// <summary>
    /// Wizard navigation request. NoMove is 0, the default, so an unset action leaves the screen
    /// where it is.
    /// </summary>
    public enum ContentMoveAction
    {
        /// <summary>
        /// 移動しない
        /// </summary>
        NoMove,       
        /// <summary>
        /// 次の画面
        /// </summary>
        Next,         
        /// <summary>
        /// 前の画面
        /// </summary>
        Back,         
        /// <summary>
        /// ホーム
        /// </summary>
        BackHome,     
        /// <summary>
        /// 指定画面
        /// </summary>
        BackTo        
    }
}
