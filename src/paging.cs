/*
 * Cuts a sequence into pages of pageSize items and builds page-link entries around the requested
 * page. content sets itemCount, clamps the page and makes one entry per page with the current one
 * unlinked. reduce then trims the entries, and added fills the gaps with ellipses and adds
 * previous and next links. Both helpers find the current page as the first unlinked entry, so
 * reduce must run before added inserts other unlinked entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PELDELIO.WEB.Library
{
    public class paging
    {
        public int pageSize = 20;
        public string prevText = "< 上一页";
        public string nextText = "下一页 >";
        public string ellipsisText = "...";
        private int _itemCount;
        public int itemCount
        {
            get
            {
                return _itemCount;
            }
            private set
            {
                _itemCount = value;
            }
        }
        private int pageMax
        {
            get
            {
                // Rounds itemCount over pageSize up and needs a positive pageSize; 45 items at 20
                // per page give 44/20+1 = 3.
                return (itemCount - 1) / pageSize + 1;
            }
        }

        public class pageNumStyle
        {
            public int pageNum;
            public string linkText;
            public bool isLink;
            public bool isSelected;

            public static pageNumStyle create(int pageNum, string linkText, bool isLink = true, bool isSelected = false)
            {
                return new pageNumStyle()
                {
                    pageNum = pageNum,
                    linkText = linkText,
                    isSelected = isSelected,
                    isLink = isLink
                };
            }
        }

        public IEnumerable<T> content<T>(IEnumerable<T> data, out object pageInfo, int pageNum = 1) where T : class
        {
            // Null or empty data counts as one item, so there is always one page and the current
            // entry exists.
            itemCount = (data == null || !data.Any()) ? 1 : data.Count();
            pageInfo = new List<pageNumStyle>();

            pageNum = pageNum < 1 ? 1 : pageNum;
            // Out-of-range requests fall back to the first or last page.
            pageNum = pageNum > pageMax ? pageMax : pageNum;

            for (int i = 1; i <= pageMax; i++)
            {
                ((List<pageNumStyle>)pageInfo).Add(pageNumStyle.create(i, i.ToString(), pageNum != i, pageNum == i));
            }

            pageInfo = reduce((List<pageNumStyle>)pageInfo);
            pageInfo = added((List<pageNumStyle>)pageInfo);

            // Page 3 at 20 per page skips 40 items and takes the next 20.
            return data == null ? Enumerable.Empty<T>() : data.Skip(getSkipNum(pageNum)).Take(pageSize);
        }
        /// <summary>
        /// 得到Skip的IEnumerable数量
        /// </summary>
        /// <param name="pageNum"></param>
        /// <returns></returns>
        private int getSkipNum(int pageNum)
        {
            return (pageNum - 1) * pageSize;
        }

        /// <summary>
        /// 添加指定分页信息
        /// </summary>
        /// <param name="pagingList"></param>
        /// <returns></returns>
        private List<pageNumStyle> added(List<pageNumStyle> pagingList)
        {
            int pageNum = pagingList.Find(d => !d.isLink).pageNum;
            int prevPageNum = 0;
            List<pageNumStyle> dotList = new List<pageNumStyle>();
            foreach (var item in pagingList)
            {
                // Each jump of more than one gets an ellipsis numbered one past the lower page, so
                // sorting drops it into the gap; kept pages 3 and 8 give an ellipsis numbered 4.
                if (item.pageNum - prevPageNum > 1)
                {
                    dotList.Add(pageNumStyle.create(prevPageNum + 1, ellipsisText, false));
                }
                prevPageNum = item.pageNum;
            }
            pagingList.AddRange(dotList);
            pagingList = pagingList.OrderBy(d => d.pageNum).ToList();

            List<pageNumStyle> linkList = new List<pageNumStyle>();

            // The arrows carry the neighbouring page numbers and are unlinked on the first or last
            // page.
            linkList.Add(pageNumStyle.create(pageNum - 1, prevText, pageNum != 1));
            linkList.AddRange(pagingList);
            linkList.Add(pageNumStyle.create(pageNum + 1, nextText, pageNum != pageMax));

            return linkList;
        }

        /// <summary>
        /// 缩减分页信息
        /// </summary>
        /// <param name="pagingList"></param>
        /// <returns></returns>
        private List<pageNumStyle> reduce(List<pageNumStyle> pagingList)
        {
            int pageNum = pagingList.Find(d => !d.isLink).pageNum;

            IEnumerable<pageNumStyle> firstList = pagingList.Take(3);
            // Keeps the last three pages; with fewer than three pages the negative count skips
            // nothing.
            IEnumerable<pageNumStyle> lastList = pagingList.Skip(pageMax - 3);
            IEnumerable<pageNumStyle> centerList = pagingList.Where(d => d.pageNum < pageNum + 3 && d.pageNum > pageNum - 3);

            // Union drops repeats by reference, which works since all three picks share the same
            // objects; 20 pages on page 10 keep 1-3, 8-12 and 18-20.
            return firstList.Union(lastList).Union(centerList).OrderBy(d => d.pageNum).ToList();
        }
    }
}
