using SettingsDriverCore.Core.Services;
using SettingsDriverCore.Core.Struct.Transient;

var builder = WebApplication.CreateBuilder(args);

// The routes return ClientResponse whose data may be a Newtonsoft JObject, so MVC formats with Newtonsoft.
builder.Services.AddControllersWithViews().AddNewtonsoftJson();

builder.Services.AddTransient<AplicativosServiceUow, AplicativosService>();
builder.Services.AddTransient<ArquivosServiceUow, ArquivosService>();
builder.Services.AddTransient<BancoDadosServiceUow, BancoDadosService>();
builder.Services.AddTransient<EmailServiceUow, EmailService>();
builder.Services.AddTransient<ServidorServiceUow, ServidorService>();
builder.Services.AddTransient<LoginServiceUow, LoginService>();

var app = builder.Build();

app.MapControllers();

app.Run();
