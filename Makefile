STUB = stubs/libole32.so

# Mono loads the transcoder stand-in for ole32.dll from LD_LIBRARY_PATH.
export LD_LIBRARY_PATH := $(CURDIR)/stubs$(if $(LD_LIBRARY_PATH),:$(LD_LIBRARY_PATH))

.PHONY: test run

$(STUB): stubs/ole32.c
	gcc -shared -fPIC -O2 -o $@ $< -lpthread

test: $(STUB)
	dotnet test tests/WelleRia.Tests

run: $(STUB)
	dotnet build src
	mono src/bin/Debug/net48/WelleRia.exe
