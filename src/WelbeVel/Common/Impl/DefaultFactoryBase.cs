namespace WelbeVel.Common.Impl
{
    public abstract class DefaultFactoryBase<T>
    {
        public abstract string GetNullIdentifier();
    }
}
