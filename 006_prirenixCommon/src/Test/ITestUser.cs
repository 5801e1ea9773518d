/*
 * Test consumer that holds a settable source product and result product of the same type.
 */
namespace prirenix.Common.Test
{
    public interface ITestUser<TProduct> where TProduct : class
    {
        ITestProduct<TProduct> Source { get; set; }

        ITestProduct<TProduct> Result { get; set; }
    }
}
