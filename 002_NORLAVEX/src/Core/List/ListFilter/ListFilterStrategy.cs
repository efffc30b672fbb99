namespace NORLAVEX.Core.List.ListFilter
{
    /// <summary>
    /// Lets every number through.
    /// </summary>
    public class ListFilterStrategy : IListFilterStrategy<int>
    {
        public bool Available(int value)
        {
            return true;
        }
    }

    /// <summary>
    /// Lets even numbers through.
    /// </summary>
    public class EvenListFilterStrategy : IListFilterStrategy<int>
    {
        public bool Available(int value)
        {
            return value % 2 == 0;
        }
    }

    /// <summary>
    /// Lets odd numbers through.
    /// </summary>
    public class OddListFilterStrategy : IListFilterStrategy<int>
    {
        public bool Available(int value)
        {
            return value % 2 != 0;
        }
    }
}
