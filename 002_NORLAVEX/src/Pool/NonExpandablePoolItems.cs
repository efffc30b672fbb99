/*
 * Pool capped at maxItem created items: the pre-creation count is clamped to the cap, and creation
 * is refused once InitItem reaches it.
 */
using UnityEngine;

namespace NORLAVEX.Pool
{
    public class NonExpandablePoolItems<T> : ExpandablePoolItems<T> where T : Component, IItemPool<T>
    {
        private int _maxItem;

        /// <summary>
        /// With preCreation 5 and maxItem 3, the base receives 3.
        /// </summary>
        public NonExpandablePoolItems(CreatorDelegate itemCreator, int preCreation = 0, int maxItem = 0) : base(
            itemCreator, CheckCount(preCreation, maxItem))
        {
            _maxItem = maxItem;
        }

        protected override bool CheckСreationPossibility
        {
            // With the default maxItem of 0, no item can ever be created.
            get { return _maxItem > InitItem; }
        }

        private static int CheckCount(int preCreation, int maxItem)
        {
            return preCreation <= maxItem ? preCreation : maxItem;
        }
    }
}
