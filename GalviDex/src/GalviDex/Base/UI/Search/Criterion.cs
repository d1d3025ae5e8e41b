namespace GalviDex.Base.UI.Search
{
    /// <summary>
    /// A search condition that is on or off; as a validator it passes every value on.
    /// </summary>
    public class Criterion : DummyValidator
    {
        public bool IsSet { get; private set; }

        public void Set(bool on)
        {
            IsSet = on;
        }

        public override object Validate(object value)
        {
            return ReturnResult(value);
        }
    }
}
