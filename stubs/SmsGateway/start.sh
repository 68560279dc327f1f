# Starts the SMS gateway stand-in (stubs/SmsGateway: the SMS providers and the internet check that
# ReadService's clsSMSPack calls) on 127.0.0.1:$SMS_GATEWAY_PORT unless something answers there already.
# Source it from the project root (stubs/setup.sh does); ReadService reaches it with
# http_proxy=http://127.0.0.1:$SMS_GATEWAY_PORT. Accepted messages go to $SMS_OUTBOX.
export SMS_GATEWAY_PORT="${SMS_GATEWAY_PORT:-3128}"
export SMS_OUTBOX="${SMS_OUTBOX:-$PWD/Sms/outbox.txt}"
mkdir -p "$(dirname "$SMS_OUTBOX")"
if ! (echo > "/dev/tcp/127.0.0.1/$SMS_GATEWAY_PORT") 2>/dev/null; then
    dotnet build -v q -nologo stubs/SmsGateway/SmsGateway.csproj > "$(dirname "$SMS_OUTBOX")/gateway-build.txt" || return 1 2>/dev/null || exit 1
    nohup dotnet stubs/SmsGateway/bin/Debug/net10.0/SmsGateway.dll >> "$(dirname "$SMS_OUTBOX")/gateway.log" 2>&1 &
    for i in $(seq 1 50); do
        (echo > "/dev/tcp/127.0.0.1/$SMS_GATEWAY_PORT") 2>/dev/null && break
        sleep 0.2
    done
fi
