/*
 * A news item built on InfoBase, with a title, content, link, praise count and urgency flag. It
 * reports Alias 0, counts as deleted while its title is empty, and sorts newest first.
 */
using System;

namespace Evraro.Entity
{
    /// <summary>
    /// 资讯数据类
    /// </summary>
    public class ZxInfo : InfoBase, IComparable
    {
        /// <summary>
        /// 标题
        /// </summary>
        public string Title { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string Content { get; set; }
        /// <summary>
        /// 紧急度
        /// </summary>
        public bool IsStress { get; set; }
        /// <summary>
        /// 超链接
        /// </summary>
        public string Hyperlink { get; set; }
        /// <summary>
        /// 赞
        /// </summary>
        public int Praise { get; set; }
        /// <summary>
        /// 编辑人
        /// </summary>
        public string User { get; set; }

        /// <summary>
        /// 执行编号
        /// </summary>
        public string newID { get; set; }

        /// <summary>
        /// Title, Hyperlink and Content start empty, so a new ZxInfo counts as deleted until a
        /// Title is set.
        /// </summary>
        public ZxInfo()
        {
            Title = "";
            Hyperlink = "";
            Content = "";
        }

        public override int Alias
        {
            get { return 0; }
        }

        public override bool IsDel
        {
            get { return Title == null || Title.Length == 0; }
        }
        public override string ToString()
        {
            // Time in the current culture's format is followed directly by the title, with no
            // separator.
            return Time.ToString() + Title;
        }

        #region IComparable成员

        public int CompareTo(object obj)
        {
            if (obj is ZxInfo)
            {
                ZxInfo temp = obj as ZxInfo;
                // Comparing the other item's Time against this one reverses the order, so sorting
                // puts later times first. Any object that is not a ZxInfo compares as 0.
                return temp.Time.CompareTo(this.Time);
            }
            else
                return 0;
        }

        #endregion
    }
}
