// Stand-in for SRDebugger: the property-changed delegate of its options class (src/SROptions.cs is the whole options class).
public delegate void SROptionsPropertyChanged(object sender, string propertyName);
