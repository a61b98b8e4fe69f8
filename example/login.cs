/*
 * Logs in with the URL, exchange, member code, login id and password taken from the arguments,
 * then prints whether the login succeeded and the token.
 */
#:project ../src/Reports.csproj
using Reports.Data;
using System;

holding login = new holding(args[0], args[1], new LoginRequest { memberCode = args[2], loginId = args[3], password = args[4] });
login.clMessage = Console.WriteLine;
login.GetLogin();
Console.WriteLine("IsLogin: " + login.IsLogin);
Console.WriteLine("Token: " + login.nLogin?.token);
