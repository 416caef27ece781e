/*
 * Backs a demo window with a fixed list of event names, an observable message log, an action that
 * appends to that log, and two commands. The constructor builds everything, and the clear command
 * works on the same Messages collection that the action writes to.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;



namespace QuabeFen
{
    public class DemoViewModel
    {
        /// <summary>
        /// 记录事件列表
        /// </summary>
        public IList<string> Events { get; private set; }

        /// <summary>
        /// 记录消息列表
        /// </summary>
        public IList<string> Messages { get; private set; }

        /// <summary>
        /// 要作为resource 添加到window的对象
        /// </summary>
        public Action<object> DoSomething { get; private set; }

        /// <summary>
        /// 一个命令，用于清除消息列表的内容
        /// </summary>
        public ICommand ClearMessagesCommand { get; private set; }

        /// <summary>
        /// 一个命令， 用于向消息列表插入内容
        /// </summary>
        public ICommand SomeCommand { get; private set; }

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public DemoViewModel()
        {
            // The lambda looks up Messages only when it runs, so assigning it before Messages is
            // created below is fine; a null argument makes x.ToString() throw.
            this.DoSomething = x => this.Messages.Add("annonymous action:" + x.ToString());

            // An ObservableCollection raises change notifications on Add and Clear, so bound list
            // controls refresh without extra code.
            this.Messages = new System.Collections.ObjectModel.ObservableCollection<string>();

            // A fixed-size array behind IList: reading works, but Add or Remove through the
            // interface throws NotSupportedException.
            this.Events = new string[]
                          {
                              "behaviorEvent", 
                              "closed", 
                              "initialized", 
                              "loaded", 
                              "initializingComponent", 
                              "loadedComponent", 
                              "coercedDataContextChanged",
                              "setterValueChanged", 
                              "themeChanged",
                              "unloaded"
                          };

            //SomeCommand 
            this.SomeCommand = new AttachedCommandBehavior.DelegateCommand
            {
                ExecuteDelegate = x =>
                {
                    DoSomeThing(x);
                }
            };

            // Enabled only while the log holds at least one entry; with 0 messages
            // CanExecuteDelegate returns false.
            this.ClearMessagesCommand = new AttachedCommandBehavior.DelegateCommand
            {
                ExecuteDelegate = x =>
                {
                    this.Messages.Clear();
                },
                CanExecuteDelegate = x => this.Messages.Count > 0
            };

            this.DoSomething = x=>this.Messages.Add("annonymous action:" + x.ToString());
        }

        private void DoSomeThing(object msg)
        {
        }

    }
}
