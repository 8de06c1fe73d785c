using System.Windows.Forms;

namespace ERPManager
{
    /// <summary>
    /// Application.Run 이 실행하는 최상위 폼. 화면에 보이지 않고 ERPMain 을 열며, 닫히면 프로그램이 끝납니다.
    /// </summary>
    public class Login : Form
    {
        public Login()
        {
            this.ShowInTaskbar = false;
        }

        protected override void SetVisibleCore(bool value)
        {
            if (!IsHandleCreated)
            {
                CreateHandle();
                new ERPMain().Show();
            }
            base.SetVisibleCore(false);
        }
    }
}
