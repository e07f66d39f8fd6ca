// Stand-in for the company's REST API: starts the replacement where --urls says
// (default http://127.0.0.1:5080).
FenlanexApi.ApiHost.Build(args).Run();
