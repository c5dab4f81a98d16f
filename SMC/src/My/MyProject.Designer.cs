namespace SMC.My
{

    [global::Microsoft.VisualBasic.HideModuleName()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("MyTemplate", "8.0.0.0")]
    internal sealed partial class MyProject
    {
        [global::System.Diagnostics.DebuggerHidden()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Computer")]
        internal static MyComputer Computer
        {
            get
            {
                return m_ComputerObjectProvider.GetInstance;
            }
        }

        [global::System.Diagnostics.DebuggerHidden()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.Application")]
        internal static MyApplication Application
        {
            get
            {
                return m_AppObjectProvider.GetInstance;
            }
        }

        [global::System.Diagnostics.DebuggerHidden()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.User")]
        internal static global::Microsoft.VisualBasic.ApplicationServices.User User
        {
            get
            {
                return m_UserObjectProvider.GetInstance;
            }
        }

        [global::System.Diagnostics.DebuggerHidden()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.ComponentModel.Design.HelpKeywordAttribute("My.WebServices")]
        internal static global::SMC.My.MyProject.MyWebServices WebServices
        {
            [global::System.Diagnostics.DebuggerHidden()]
            get
            {
                return m_MyWebServicesObjectProvider.GetInstance;
            }
        }

        private static readonly global::SMC.My.MyProject.ThreadSafeObjectProvider<global::SMC.My.MyComputer> m_ComputerObjectProvider = new global::SMC.My.MyProject.ThreadSafeObjectProvider<global::SMC.My.MyComputer>();

        private static readonly global::SMC.My.MyProject.ThreadSafeObjectProvider<global::SMC.My.MyApplication> m_AppObjectProvider = new global::SMC.My.MyProject.ThreadSafeObjectProvider<global::SMC.My.MyApplication>();

        private static readonly global::SMC.My.MyProject.ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User> m_UserObjectProvider = new global::SMC.My.MyProject.ThreadSafeObjectProvider<global::Microsoft.VisualBasic.ApplicationServices.User>();

        private static readonly global::SMC.My.MyProject.ThreadSafeObjectProvider<global::SMC.My.MyProject.MyWebServices> m_MyWebServicesObjectProvider = new global::SMC.My.MyProject.ThreadSafeObjectProvider<global::SMC.My.MyProject.MyWebServices>();

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::Microsoft.VisualBasic.MyGroupCollectionAttribute("System.Web.Services.Protocols.SoapHttpClientProtocol", "Create__Instance__", "Dispose__Instance__", "")]
        internal sealed partial class MyWebServices
        {

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            public override bool Equals(object o)
            {
                return base.Equals(global::System.Runtime.CompilerServices.RuntimeHelpers.GetObjectValue(o));
            }

            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            public override int GetHashCode()
            {
                return base.GetHashCode();
            }

            [global::System.Diagnostics.DebuggerHidden()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            internal new global::System.Type GetType()
            {
                return typeof(global::SMC.My.MyProject.MyWebServices);
            }

            [global::System.Diagnostics.DebuggerHidden()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public override string ToString()
            {
                return base.ToString();
            }

            [global::System.Diagnostics.DebuggerHidden()]
            private static T Create__Instance__<T>(T instance) where T : new()
            {
                if ((instance == null))
                {
                    return new T();
                }
                else
                {
                    return instance;
                }
            }

            [global::System.Diagnostics.DebuggerHidden()]
            private void Dispose__Instance__<T>(ref T instance)
            {
                instance = default(T);
            }

            [global::System.Diagnostics.DebuggerHidden()]
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            public MyWebServices()
            {
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        [global::System.Runtime.InteropServices.ComVisibleAttribute(false)]
        internal sealed class ThreadSafeObjectProvider<T> where T : new()
        {
            internal T GetInstance
            {
                [global::System.Diagnostics.DebuggerHidden()]
                get
                {
                    if ((m_Context.Value == null))
                    {
                        m_Context.Value = new T();
                    }
                    return m_Context.Value;
                }
            }
            
            private readonly global::Microsoft.VisualBasic.MyServices.Internal.ContextValue<T> m_Context;
            
            [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
            [global::System.Diagnostics.DebuggerHidden()]
            public ThreadSafeObjectProvider()
            {
                m_Context = new global::Microsoft.VisualBasic.MyServices.Internal.ContextValue<T>();
            }
        }
    }
}
