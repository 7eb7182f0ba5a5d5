// The proxy sign-in window NetworkTestManager opens is BrightAuthor's BAProxySignin
// (BrightAuthor/src/baproxysignin.xaml(.cs), linked into NetworkTest.csproj).
global using ProxySignin = BrightAuthor.BAProxySignin;
