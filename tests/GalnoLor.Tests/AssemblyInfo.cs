// The app keeps its state in statics (sData, the grid's theme, Xamarin.Forms' Device), which every
// test shares: the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]
